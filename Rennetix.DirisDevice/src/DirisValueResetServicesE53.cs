/*
 * Lists the reset actions a Diris E53 offers and turns a selection of them into Modbus register
 * writes. UpdateServiceValue rebuilds the available groups, each naming service interfaces by full
 * type name. On write, GetCombinationRegisterValue converts every selected name back to a Type,
 * and GetCombinations ORs the matching bit into a seven-entry buffer. WriteServiceForced splits
 * that buffer across three register areas and writes each one, keeping the first failure.
 * ReadServiceForced does not touch the device; it stores a one-register zero array in the cache
 * and reports success.
 */
using log4net;
using log4net.Config;
using Ixvetia.Framework.Extension;
using Rennetix.Manager;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// DirisValueResetServicesE53
    /// </summary>
    public class DirisValueResetServicesE53 : DirisValueReset
    {
        /// <summary>
        /// Base of five consecutive registers, so regs[0] through regs[4] go to 57888 through
        /// 57892.
        /// </summary>
        private int REGISTER_57888 = 57888;
        /// <summary>
        /// Register that receives regs[5], the energy and operating-hour reset bits.
        /// </summary>
        private int REGISTER_40512 = 40512;
        /// <summary>
        /// Register that receives regs[6], the tariff reset bit.
        /// </summary>
        private int REGISTER_1024 = 1024;

        public DirisValueResetServicesE53()
        {
            m_protoValue = new ModBusValue();
            m_serviceValue = new CResetServices();
        }

        /// <summary>
        /// Update service value from cache
        /// </summary>
        /// <param name="cacheParam">cache param</param>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            (m_serviceValue as CResetServices).AvailableValues = new List<IResetService>();

            //CR_77960-Measurement power
            IResetService resetMesurePeakInst = new CResetService();
            // The helpers below compare the Types recreated from these strings by identity. A name
            // listed here must therefore match an interface tested there, or selecting its group
            // sets no bit.
            resetMesurePeakInst.ResetParameters.Add(typeof(Rennetix.Services.Statistic.IPAvgMaxPositivInst).FullName.ToString());
            (m_serviceValue as CResetServices).AvailableValues.Add(resetMesurePeakInst);

            //CR_77964-Measurement energy
            IResetService resetEnergy = new CResetService();
            // Both partial energy names map to bit 0x0002 of regs[5], so this pair is reset
            // together.
            resetEnergy.ResetParameters.Add(typeof(Rennetix.Services.Energy.IEaPPartialInst).FullName.ToString());
            resetEnergy.ResetParameters.Add(typeof(Rennetix.Services.Energy.IEaNPartialInst).FullName.ToString());
            (m_serviceValue as CResetServices).AvailableValues.Add(resetEnergy);

            //CR_77965-Measurement reactive energy
            IResetService resetReactiveEnergy = new CResetService();
            resetReactiveEnergy.ResetParameters.Add(typeof(Rennetix.Services.Energy.IErPPartialInst).FullName.ToString());
            resetReactiveEnergy.ResetParameters.Add(typeof(Rennetix.Services.Energy.IErNPartialInst).FullName.ToString());
            (m_serviceValue as CResetServices).AvailableValues.Add(resetReactiveEnergy);

            //CR_77966-Measurement operating hour
            IResetService resetOperatingHour = new CResetService();
            resetOperatingHour.ResetParameters.Add(typeof(Rennetix.Services.Energy.IEsPartialInst).FullName.ToString());
            (m_serviceValue as CResetServices).AvailableValues.Add(resetOperatingHour);

            //CR_77967-Measurement energy by Tariff
            IResetService resetWattHourbyTariff = new CResetService();
            resetWattHourbyTariff.ResetParameters.Add(typeof(Rennetix.Services.Energy.IEaPByTariff).FullName.ToString());
            (m_serviceValue as CResetServices).AvailableValues.Add(resetWattHourbyTariff);
        }

        /// <summary>
        /// ReadServiceForced
        /// </summary>
        /// <param name="s_dev_name">device name</param>
        /// <param name="param">param</param>
        /// <returns>cmd result</returns>
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult result;
            var vals = new ushort[1];
            var protocol = Protocol as ProtocolModBus.ProtocolModBus;
            // No register is read. A single zero value is cached under FinalServiceName, and the
            // result is always success.
            SingManager.Instance.CacheMgr.UpdateService(s_dev_name, Cfg.FinalServiceName, vals, null);
            result = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
            return result;
        }

        /// <summary>
        /// Get Combination Register Value
        /// </summary>
        /// <param name="writeValue">write Value</param>
        /// <returns>Combination Register Value</returns>
        protected override ushort[] GetCombinationRegisterValue(CResetServices writeValue)
        {
            // Seven entries: five for 57888 onward, one for 40512 and one for 1024. All start at
            // zero, so an empty selection writes zeros to every register.
            ushort[] regs = new ushort[7];

            // get combination regs
            foreach (IResetService resetService in writeValue.SelectedValues)
            {
                foreach (string serviceName in resetService.ResetParameters)
                {
                    Type type = CreateDeviceServiceType(serviceName);
                    // Bits are OR-ed, so a name selected twice, or present in two groups, leaves
                    // the buffer unchanged.
                    GetCombinations(regs, type);

                }
            }

            return regs;
        }

        private void GetCombinations(ushort[] regs, Type t)
        {
            // Every helper inspects the same type, and bits end up only in regs[0], regs[5] and
            // regs[6].
            GetCombinationFirstRegister(regs, t);
            GetCombinationSecondRegister(regs, t);
            GetCombinationThirdRegister(regs, t);
            GetCombinationFourthRegister(regs, t);
            GetCombinationFifthRegister(regs, t);
            GetCombination40512Register(regs, t);
            GetCombination1024Register(regs, t);
        }

        private void GetCombinationFifthRegister(ushort[] regs, Type t)
        {

        }

        private void GetCombinationFourthRegister(ushort[] regs, Type t)
        {

        }

        private void GetCombinationSecondRegister(ushort[] regs, Type t)
        {

        }

        private void GetCombinationThirdRegister(ushort[] regs, Type t)
        {

        }

        /// <summary>
        /// A peak power reset sets bit 0x0010 in the value written to 57888.
        /// </summary>
        private void GetCombinationFirstRegister(ushort[] regs, Type t)
        {
            // CR 77960 - Peak Measurement - Register: 57888
            if (t == typeof(Rennetix.Services.Statistic.IPAvgMaxPositivInst))
                regs[0] = Convert.ToUInt16(regs[0] | 0x0010);
        }

        /// <summary>
        /// Selecting the energy group and the operating-hour group gives 0x0002 | 0x0008 = 0x000A
        /// in regs[5].
        /// </summary>
        private void GetCombination40512Register(ushort[] regs, Type t)
        {
            // CR 77964 - EaP and EaN - Register: 40512
            if (t == typeof(Rennetix.Services.Energy.IEaPPartialInst)
                || t == typeof(Rennetix.Services.Energy.IEaNPartialInst))
                regs[5] = Convert.ToUInt16(regs[5] | 0x0002);

            // CR 77965 - ErP and ErN - Register: 40512
            if (t == typeof(Rennetix.Services.Energy.IErPPartialInst)
                || t == typeof(Rennetix.Services.Energy.IErNPartialInst))
                regs[5] = Convert.ToUInt16(regs[5] | 0x0004);

            //CR_77966-Measurement operating hour - Register:40512
            if (t == typeof(Rennetix.Services.Energy.IEsPartialInst))
                regs[5] = Convert.ToUInt16(regs[5] | 0x0008);
        }

        /// <summary>
        /// A tariff energy reset sets bit 0x0080 in regs[6], the value written to register 1024.
        /// </summary>
        private void GetCombination1024Register(ushort[] regs, Type t)
        {
            // CR 77967 - EaP By tarif - Register: 1024
            if (t == typeof(Rennetix.Services.Energy.IEaPByTariff))
                regs[6] = Convert.ToUInt16(regs[6] | 0x0080);
        }

        /// <summary>
        /// WriteService
        /// </summary>
        /// <param name="s_dev_name">device name</param>
        /// <param name="service">service config</param>
        /// <param name="value">service value</param>
        /// <param name="protocol">protocol</param>
        /// <returns>cmd result</returns>
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {

            ICmdResult result;
            var protocolModBus = protocol as ProtocolModBus.ProtocolModBus;
            if (value is CResetServices)
            {
                var regValues = this.GetCombinationRegisterValue((value as CResetServices));
                // Take(5) feeds the loop below. Skip(5).Take(1) and Skip(6).Take(1) produce
                // one-element arrays for the two single-register writes.
                ushort[] modeRegVal = regValues.Take(5).ToArray();
                ushort[] energyRegVal = regValues.Skip(5).Take(1).ToArray();
                ushort[] tariffResetRegVal = regValues.Skip(6).Take(1).ToArray();

                // write register 57888
                var registerValue = new ushort[1];
                ICmdResult failure = null;
                // Each of the five values is written on its own to REGISTER_57888 + i, so i = 4
                // writes to 57892.
                for (ushort i = 0; i < modeRegVal.Length; i++)
                {
                    registerValue[0] = modeRegVal[i];
                    // Later writes are still attempted after a failure, and FirstFailure keeps the
                    // earliest failed result.
                    failure = FirstFailure(failure, protocolModBus.Write(s_dev_name, service as ServiceModBusCfg, (ushort)(REGISTER_57888 + i), registerValue));
                }

                // write register 40512
                failure = FirstFailure(failure, protocolModBus.Write(s_dev_name, service as ServiceModBusCfg, (ushort)REGISTER_40512, energyRegVal));

                // write register 1024
                failure = FirstFailure(failure, protocolModBus.Write(s_dev_name, service as ServiceModBusCfg, (ushort)REGISTER_1024, tariffResetRegVal));

                // Every register is written; the first failed write, if any, is returned,
                // otherwise success.
                result = failure ?? new CmdResultOK(s_dev_name, service.ServiceName, value);
            }
            else
            {
                // Any value that is not a CResetServices is refused with -2, and no register is
                // written.
                result = new CmdResult(s_dev_name, service.ServiceName, -2);
            }

            return result;
        }
    }


}
