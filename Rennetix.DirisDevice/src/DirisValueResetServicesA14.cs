/*
 * Defines the reset choices offered for this device model and turns a selection of them into two
 * 16-bit ModBus reset registers. UpdateServiceValue rebuilds the list of reset groups, each group
 * being a set of full type names of counter or maximum services, and ReadServiceForced reports
 * that list. On a write, GetCombinationRegisterValue resolves every name of every selected group
 * to a type. GetCombination maps each type to bits in one of two words, and the words are ORed
 * together. WriteServiceForced sends the words one register at a time, while SetServiceValue
 * stores the same words in the protocol value.
 */
using System;
using System.Collections.Generic;
using Rennetix.Services;
using Rennetix.Protocol;
using Rennetix.Driver;
using Rennetix.ProtocolModBus;

using Rennetix.Services.Diagnostic;
using Rennetix.Services.Setup;
using Rennetix.Services.Metrology;
using Rennetix.Services.Statistic;
using Rennetix.Services.Energy;
using Ixvetia.Framework.Extension;

namespace Rennetix.DirisDevice
{
    public class DirisValueResetServicesA14 : DirisValueReset
    {
        public DirisValueResetServicesA14()
        {
            // m_protoValue has to be a ModBusValue, because SetServiceValue casts it to that type
            // to store the registers.
            m_protoValue = new ModBusValue();
            m_serviceValue = new CResetServices();
        }

        #region DeviceValue by member overrides
        /// <summary>
        /// Assigns a new list rather than appending, so repeated calls never duplicate groups. Four
        /// groups result, in this order: partial energies, energy by tariff, phase and neutral
        /// current maxima, then power and power factor maxima.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            (ServiceValue as CResetServices).AvailableValues = new List<IResetService>();

            // Group 1 holds the four partial energy counters; in GetCombination they set
            // 0x0F|0x10|0x20|0x40 = 0x007F in the first register.
            IResetService nvr1 = new CResetService();
            nvr1.ResetParameters.Add(typeof(IEaPPartialInst).FullName.ToString());
            nvr1.ResetParameters.Add(typeof(IErPPartialInst).FullName.ToString());
            nvr1.ResetParameters.Add(typeof(IErNPartialInst).FullName.ToString());
            nvr1.ResetParameters.Add(typeof(IEaNPartialInst).FullName.ToString());
            (ServiceValue as CResetServices).AvailableValues.Add(nvr1);

            IResetService nvr2 = new CResetService();
            // Group 2 maps to 0x0F in the first register, the same bits as IEaPPartialInst, so
            // selecting it alone writes 0x000F.
            nvr2.ResetParameters.Add(typeof(IEaPByTariff).FullName);
            (ServiceValue as CResetServices).AvailableValues.Add(nvr2);

            IResetService nvr3 = new CResetService();
            // Group 3 sets 0x1|0x2|0x4|0x8 = 0x000F in the second register.
            nvr3.ResetParameters.Add(typeof(II1MaxInst).FullName);
            nvr3.ResetParameters.Add(typeof(II2MaxInst).FullName);
            nvr3.ResetParameters.Add(typeof(II3MaxInst).FullName);
            nvr3.ResetParameters.Add(typeof(IInMaxInst).FullName);
            (ServiceValue as CResetServices).AvailableValues.Add(nvr3);

            IResetService nvr4 = new CResetService();
            // Group 4 sets 0x10|0x20|0x40|0x80|0x100|0x200|0x400 = 0x07F0 in the second register;
            // with group 3 also selected, the second word becomes 0x07FF.
            nvr4.ResetParameters.Add(typeof(IPNegMaxInst).FullName);
            nvr4.ResetParameters.Add(typeof(IPPosMaxInst).FullName);
            nvr4.ResetParameters.Add(typeof(IQNegMaxInst).FullName);
            nvr4.ResetParameters.Add(typeof(IQPosMaxInst).FullName);
            nvr4.ResetParameters.Add(typeof(ISSumMaxInst).FullName);
            nvr4.ResetParameters.Add(typeof(ICosPhiPosMaxInst).FullName);
            nvr4.ResetParameters.Add(typeof(ICosPhiNegMaxInst).FullName);
            (ServiceValue as CResetServices).AvailableValues.Add(nvr4);
        }


        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            // The list is rebuilt on every forced read, so the result does not depend on any
            // earlier call.
            UpdateServiceValue();
            return new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
        }

        public override void SetServiceValue(CValue newValue, object param = null)
        {
            // Only a CResetServices value updates the registers; any other value still goes to the
            // base call, and the register contents stay as they were.
            CResetServices resetServiceValues = newValue as CResetServices;
            if (resetServiceValues != null)
            {
                (m_protoValue as ModBusValue).ValueAsRegisters = new ushort[2];
                (m_protoValue as ModBusValue).ValueAsRegisters = GetCombinationRegisterValue(resetServiceValues);
            }

            base.SetServiceValue(newValue, param);
        }

        /// <summary>
        /// Reads SelectedValues, not AvailableValues. Bits are ORed, so repeated names or
        /// overlapping groups cannot set a bit twice or carry into another bit, and an empty
        /// selection yields { 0, 0 }.
        /// </summary>
        protected override ushort[] GetCombinationRegisterValue(CResetServices writeValue)
        {
            int[] tCombination = new int[2] { 0, 0 };
            ushort[] aCombination = new ushort[2] { 0, 0 };

            foreach (IResetService resetSrv in writeValue.SelectedValues)
            {
                foreach (string resetParam in resetSrv.ResetParameters)
                {
                    // CreateDeviceServiceType turns the stored full name back into a Type, which
                    // GetCombination then compares by identity.
                    Type resetParamType = DirisValueReset.CreateDeviceServiceType(resetParam);
                    int[] paramCombination = GetCombination(resetParamType);
                    tCombination[0] = tCombination[0] | paramCombination[0];
                    tCombination[1] = tCombination[1] | paramCombination[1];
                }
            }

            // The largest values the mapping can produce are 0x007F and 0x07FF, so the conversion
            // to ushort stays in range.
            aCombination[0] = Convert.ToUInt16(tCombination[0]);
            aCombination[1] = Convert.ToUInt16(tCombination[1]);
            return aCombination;
        }

        /// <summary>
        /// Returns a two-word mask for one type: index 0 for energy counter types, index 1 for
        /// maximum types. A type in neither list returns { 0, 0 } and adds nothing. The IpF1MaxInst
        /// to IpF3MaxInst entries carry 0x0600, the same bits as the two cos phi entries.
        /// </summary>
        private int[] GetCombination(Type t)
        {
            int[] tDec = new int[2] { 0, 0 };
            IDictionary<string, int> tReturn = new Dictionary<string, int>
            {
                {typeof(IEaNPartialInst).FullName, 0x0010},
                {typeof(IErPPartialInst).FullName, 0x0020},
                {typeof(IErNPartialInst).FullName, 0x0040},
                {typeof(IEaPPartialInst).FullName, 0x000f},
                {typeof(IEaPByTariff).FullName, 0x000f},

                {typeof(II1MaxInst).FullName, 0x0001},
                {typeof(II2MaxInst).FullName, 0x0002},
                {typeof(II3MaxInst).FullName, 0x0004},
                {typeof(IInMaxInst).FullName, 0x0008},
                {typeof(IpF1MaxInst).FullName, 0x0200|0x0400},
                {typeof(IpF2MaxInst).FullName, 0x0200|0x0400},
                {typeof(IpF3MaxInst).FullName, 0x0200|0x0400},
                {typeof(IPPosMaxInst).FullName, 0x0010},
                {typeof(IPNegMaxInst).FullName, 0x0020},
                {typeof(IQPosMaxInst).FullName, 0x0040},
                {typeof(IQNegMaxInst).FullName, 0x0080},
                {typeof(ISSumMaxInst).FullName, 0x0100},
                {typeof(ICosPhiPosMaxInst).FullName, 0x0200},
                {typeof(ICosPhiNegMaxInst).FullName, 0x0400}
            };

            // Type equality picks the word and the dictionary, keyed by FullName, supplies the
            // bits, so any type listed in these conditions also needs a dictionary entry or the
            // lookup throws KeyNotFoundException.
            if (t == typeof(IEaPPartialInst) ||
                t == typeof(IEaNPartialInst) ||
                t == typeof(IErPPartialInst) ||
                t == typeof(IErNPartialInst) ||
                t == typeof(IEaPByTariff))
                tDec[0] = tDec[0] | tReturn[t.FullName];
            else if (t == typeof(II1MaxInst) ||
                t == typeof(II2MaxInst) ||
                t == typeof(II3MaxInst) ||
                t == typeof(IInMaxInst) ||
                t == typeof(IPPosMaxInst) ||
                t == typeof(IPNegMaxInst) ||
                t == typeof(IQPosMaxInst) ||
                t == typeof(IQNegMaxInst) ||
                t == typeof(ISSumMaxInst) ||
                t == typeof(IpF1MaxInst) ||
                t == typeof(IpF2MaxInst) ||
                t == typeof(IpF3MaxInst) ||
                t == typeof(ICosPhiPosMaxInst) ||
                t == typeof(ICosPhiNegMaxInst))
                tDec[1] = tDec[1] | tReturn[t.FullName];

            return tDec;
        }

        /// <summary>
        /// Sends each word as its own one-register write, word i going to StartAddress + i. For
        /// example, StartAddress A puts the energy word at A and the maximum word at A + 1.
        /// protocol and service are used through their ModBus casts without a check.
        /// </summary>
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult result = null;

            // Get the protocol associated with the device
            ProtocolModBus.ProtocolModBus pro = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg cfg = service as ServiceModBusCfg;

            // Serialize the vale
            CResetServices writeValue = value as CResetServices;
            if (writeValue != null)
            {
                ushort[] pValue = GetCombinationRegisterValue(writeValue);
                ushort[] iValue = new ushort[1];

                for (ushort i = 0; i < pValue.Length; ++i)
                {
                    iValue[0] = pValue[i];
                    result = pro.Write(s_dev_name, service as ServiceModBusCfg, Convert.ToUInt16(cfg.StartAddress + i), iValue);
                    // The two-second pause follows every write, including the last or a failed
                    // one, so a complete reset takes at least four seconds.
                    System.Threading.Thread.Sleep(2000);
                    // The first failed write ends the loop and its result is returned, so the
                    // second word is then not sent.
                    if (result != null && !result.Success)
                        break;
                }

                // On success the caller gets a new OK result that carries the requested value, not
                // the protocol's own result.
                if (result != null && result.Success)
                    result = new CmdResultOK(s_dev_name, service.ServiceName, value);
            }
            else
            {
                // A value that is not a CResetServices is rejected with DataOut_of_Range, and
                // nothing is written.
                result = new CmdResult(s_dev_name, service.ServiceName, (int)DirisCommonException.DataOut_of_Range);
            }

            return result;

        }
        #endregion
    }
}
