/*
 * Reads a table of impulse meter counts from a Modbus device, turns each meter's two-register
 * value into a stored service value, and writes a bitmask that resets chosen meters. The abstract
 * base decodes the register block in UpdateServiceValue: it takes the meter count from the first
 * two registers, clears the stored values, then passes each meter's value to FillServiceValue in
 * register order. A forced read first checks a fixed count register and returns an error result
 * when that register reports no meters. The derived class stores each value as a text entry in a
 * value list, and callers can pick one entry with a 1-based load number.
 */
using Rennetix.Device;
using Rennetix.ProtocolModBus;
using Rennetix.Protocol;
using Rennetix.Services;
using System;
using System.Xml.Linq;
using System.Linq;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Base class for impulse meter tables that start with a two-register meter count followed by
    /// two registers per meter.
    /// </summary>
    public abstract class DirisValueCommonTableNew:DirisValueImpulsMeters
    {
        /// <summary>
        /// Fixed register address of the meter count, read by CheckTheAvailablityOfThisService
        /// whatever the service's own start address is.
        /// </summary>
        const ushort NB_OF_IMPULSE_METERS_REG_ADD = 50790;
        const ushort SIZE_NB_OF_IMPULSE_METERS_REG_ADD = 2;
        const int SIZE_OF_AN_IMPULSE_VALUE = 2;
        const int SIZE_OF_IMPULSE_COUNT_REGISTER = 2;

        /// <summary>
        /// Caps the meter count, not a register count; 10 also matches the ten reset bits that
        /// WriteServiceForced can set.
        /// </summary>
        const int NB_MAX_REGISTERS = 10;

        /// <summary>
        /// Called once per decoded meter, in register order, after ClearServiceValue; subclasses
        /// decide how the value is stored.
        /// </summary>
        protected abstract void FillServiceValue(double meterValue, ulong maxValue, bool enable);
        protected abstract void ClearServiceValue();
        public DirisValueCommonTableNew() : base() { }
        public DirisValueCommonTableNew(XElement xml_node_param) : base(xml_node_param) { }

        protected override void UpdateServiceValue(object cacheParam = null)
        {
            var protoValue = m_protoValue as ModBusValue;
            int paramsCount;
            int numberOfCounters = 0;
            TwoWordsModBusValue paramValue = null;

            // With two or fewer registers there is no meter data and nothing is cleared, so the
            // values from the previous decode stay in place.
            if (protoValue.ValueAsRegisters != null && protoValue.ValueAsRegisters.Count() > 2)
            {
                paramValue = new TwoWordsModBusValue();
                paramValue.Init(Convert.ToUInt16(protoValue.ValueAsRegisters[0]), Convert.ToUInt16(protoValue.ValueAsRegisters[1]));
                // The count is capped at 10 meters, so at most 20 value registers are read
                // whatever the device reports.
                if (paramValue.IntValue > NB_MAX_REGISTERS)
                    numberOfCounters = NB_MAX_REGISTERS * SIZE_OF_AN_IMPULSE_VALUE;
                else
                    numberOfCounters = paramValue.IntValue * SIZE_OF_AN_IMPULSE_VALUE;

                // Meter values begin after the two registers of the count.
                paramsCount = SIZE_OF_IMPULSE_COUNT_REGISTER;

                // The values are cleared before filling so that a read with fewer meters leaves no
                // stale entries behind.
                ClearServiceValue();
                // numberOfCounters counts registers: a reported count of 3 gives 6, so i takes 0,
                // 2 and 4, and register pairs 2-3, 4-5 and 6-7 are decoded; a count of 0 or less
                // runs no pass.
                for (int i = 0; i < numberOfCounters; i += SIZE_OF_AN_IMPULSE_VALUE)
                {
                    // The same TwoWordsModBusValue is reinitialised for every pair rather than
                    // allocated per meter.
                    paramValue.Init(Convert.ToUInt16(protoValue.ValueAsRegisters[paramsCount + i]), Convert.ToUInt16(protoValue.ValueAsRegisters[paramsCount + i + 1]));
                    // The unsigned value is passed as a double together with the maximum total
                    // from GetMaxTotalValue, and every meter is flagged as enabled.
                    FillServiceValue(paramValue.UIntValue, GetMaxTotalValue(), true);
                }
            }
        }

        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult rtCmdResult = null;
            // Reading is attempted only when the device reports at least one impulse meter.
            if (CheckTheAvailablityOfThisService(Cfg, Protocol) == true)
            {
                // The availability check costs one extra Modbus read before this one on every
                // forced read.
                rtCmdResult = Protocol.ReadServiceForced(s_dev_name, Cfg);
            }
            else
                rtCmdResult = new CmdResult(s_dev_name, Cfg.ServiceName, (int)eCmdResult.INVALID_COMMAND_PARAM, @"Device is not in good configuration, respective module not present");
            return rtCmdResult;
        }

        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult rtCmdResult = null;
            var protocolModBus = protocol as ProtocolModBus.ProtocolModBus;
            var values = value as CImpulseMeters;
            ushort[] regValue = new ushort[1];
            int reset = 0;
            if (values != null)
            {
                // Meter i sets bit i of the reset word; entries past index 9 are ignored.
                for (int i = 0; i < values.Meters.Count; i++)
                {
                    if (values.Meters[i].IsReset == true)
                    {
                        // The switch sets bit i, the same as 1 << i for i from 0 to 9; flagging
                        // meters 0 and 2 gives 0x1 | 0x4 = 0x5.
                        switch (i)
                        {
                            case 0:
                                reset = reset | 0x1;
                                break;
                            case 1:
                                reset = reset | 0x2;
                                break;
                            case 2:
                                reset = reset | 0x4;
                                break;
                            case 3:
                                reset = reset | 0x8;
                                break;
                            case 4:
                                reset = reset | 0x10;
                                break;
                            case 5:
                                reset = reset | 0x20;
                                break;
                            case 6:
                                reset = reset | 0x40;
                                break;
                            case 7:
                                reset = reset | 0x80;
                                break;
                            case 8:
                                reset = reset | 0x100;
                                break;
                            case 9:
                                reset = reset | 0x200;
                                break;
                        }
                    }
                }
                // All flagged meters are reset by a single one-register write; the mask fits in 16
                // bits because only bits 0 to 9 can be set.
                regValue[0] = (ushort)reset;
                // No write is sent when no meter is flagged, so the result stays null in that
                // case.
                if (reset > 0)
                {
                    // The mask goes to m_StartAddressReset, not to the service's start address.
                    rtCmdResult = protocolModBus.Write(s_dev_name, service as ServiceModBusCfg, this.m_StartAddressReset, regValue);
                }
            }
            else
            {
                // Any value that is not a CImpulseMeters, including null, is rejected without
                // touching the device.
                rtCmdResult = new CmdResult(s_dev_name, service.ServiceName, (int)eCmdResult.INVALID_COMMAND_PARAM);
            }
            return rtCmdResult;
        }

        public override bool CheckTheAvailablityOfThisService(ServiceCfg Cfg, Protocol.Protocol protocol)
        {
            ushort[] regValue = null;
            bool result = false;
            var protocolModbus = protocol as ProtocolModBus.ProtocolModBus;
            // The Cfg parameter is not used here; the count is always read from the fixed address,
            // whatever service is being checked.
            regValue = protocolModbus.ReadOperation(NB_OF_IMPULSE_METERS_REG_ADD, SIZE_NB_OF_IMPULSE_METERS_REG_ADD);

            // Any reply other than exactly two registers leaves the service reported as
            // unavailable.
            if (regValue != null && regValue.Length == SIZE_NB_OF_IMPULSE_METERS_REG_ADD)
            {
                var modbusReg = new TwoWordsModBusValue(regValue[0], regValue[1]);
                int NbOfImpulseMeters = modbusReg.IntValue;
                // A zero or negative IntValue both mean no meters, so the service is reported as
                // unavailable.
                if (NbOfImpulseMeters > 0)
                    result = true;
            }
            return result;
        }
    }

    /// <summary>
    /// Exposes each impulse meter value as one entry in a value list.
    /// </summary>
    public class DirisValueCommonTableNewToCValueList:DirisValueCommonTableNew
    {
        public DirisValueCommonTableNewToCValueList() : base() 
        {
            // Both constructors replace the value holders after the base constructor runs, so
            // decoding reads a ModBusValue and results go into a CValueList.
            m_protoValue = new ModBusValue();
            m_serviceValue = new CValueList();
        }
        public DirisValueCommonTableNewToCValueList(XElement xml_node_param) : base(xml_node_param)
        {
            m_protoValue = new ModBusValue();
            m_serviceValue = new CValueList();
        }

        public override CValue GetServiceValue(object param = null)
        {
            var values = m_serviceValue as CValueList;
            // Without a CLoadNumberParam, the whole list is returned.
            CValue result = values;            
            var loadNumberParam = param as CLoadNumberParam;
            try
            {
                // With three entries, load number 2 returns ValueList[1].
                if (values != null && loadNumberParam != null)
                {
                    // The load number is 1-based; when it exceeds the number of entries, the whole
                    // list is returned instead of one entry.
                    if (values.ValueList.Count() >= loadNumberParam.LoadNumber)
                        result = values.ValueList[loadNumberParam.LoadNumber - 1] as CValue;
                }
            }
            catch(Exception)
            {
                // Any exception during the lookup, such as one from a negative index when the load
                // number is 0, falls back to the whole list.
                result = values;
            }
            return result;
        }
        protected override void ClearServiceValue()
        {
            (m_serviceValue as CValueList).ValueList.Clear();
        }
        /// <summary>
        /// maxValue and enable are not used here; the meter value is stored as text in the current
        /// culture's number format.
        /// </summary>
        protected override void FillServiceValue(double meterValue, ulong maxValue, bool enable)
        {
            CValue val;
            var result = new CValueAG() { Value = meterValue.ToString() };
            val = result;
            // Each entry is stamped with the local time at which it is decoded.
            val.LastUpdateDate = DateTime.Now;
            (m_serviceValue as CValueList).ValueList.Add(val);            
        }

    }
}
