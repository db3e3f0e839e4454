/*
 * Offers two reset actions for a Diris E63 and carries them out over Modbus.
 * GetCombinationRegisterValue turns the selected type names into a one-register value for 57890.
 * As a side effect it sets m_IsReset_Power_History, which WriteServiceForced reads right
 * afterwards, so the two calls must run in that order on the same instance. When the history reset
 * is selected, the write changes the integration period to a temporary value, sends a command,
 * restores the period and sends the command again. ReadServiceForced only caches a zero value and
 * reports success.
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
    /// DirisValueResetServicesE63
    /// </summary>
    public class DirisValueResetServicesE63 : DirisValueReset
    {
        /// <summary>
        /// Register that receives the single energy reset value.
        /// </summary>
        private int REGISTER_57890 = 57890;
        #region Const
        private const ushort REGISTER_57355_INTEGRATION_PERIOD = 57355;
        private const ushort REGISTER_57856_COMMAND = 57856;
        #endregion Const

        /// <summary>
        /// Set by GetCombinations and read by WriteServiceForced. It is cleared at the start of
        /// every combination pass, so an earlier selection does not carry over.
        /// </summary>
        private bool m_IsReset_Power_History = false;


        public DirisValueResetServicesE63()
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

            // CR 63273 - Measurement energy
            IResetService resetEnergy = new CResetService();
            resetEnergy.ResetParameters.Add(typeof(Rennetix.Services.Energy.IEaPPartialInst).FullName.ToString());
            (m_serviceValue as CResetServices).AvailableValues.Add(resetEnergy);

            // CR 77970 - Power historical measurement
            IResetService resetPowerHistory = new CResetService();
            // This name only raises m_IsReset_Power_History; it sets no bit in the 57890 value.
            resetPowerHistory.ResetParameters.Add(typeof(Rennetix.Services.Energy.IPPositiveHistoryLine1).FullName.ToString());
            (m_serviceValue as CResetServices).AvailableValues.Add(resetPowerHistory);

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
            // No register is read. A one-register zero array goes into the cache, and success is
            // returned.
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
            // One register that stays 0 unless the energy group is selected.
            ushort[] regs = new ushort[1];
            m_IsReset_Power_History = false;

            // get combination regs
            foreach (IResetService resetService in writeValue.SelectedValues)
            {
                foreach (string serviceName in resetService.ResetParameters)
                {
                    Type type = CreateDeviceServiceType(serviceName);
                    GetCombinations(regs, type);

                }
            }

            return regs;
        }

        private void GetCombinations(ushort[] regs, Type t)
        {
            // CR 63273 - EaP - Register: 57890
            if (t == typeof(Rennetix.Services.Energy.IEaPPartialInst))
                regs[0] = Convert.ToUInt16(0x0001);
            // The energy case assigns 0x0001 outright. The history case only sets the field and
            // leaves regs untouched.
            if (t == typeof(Rennetix.Services.Energy.IPPositiveHistoryLine1))
                m_IsReset_Power_History = true;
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
            ICmdResult result = null;
            var protocolModBus = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg modBuscfg = service as ServiceModBusCfg;

            if (value is CResetServices)
            {
                var regValues = this.GetCombinationRegisterValue((value as CResetServices));
                // regValues is never null here, so 57890 is always written, even as 0 when only
                // the history reset is selected.
                if (regValues != null)
                    result = protocolModBus.Write(s_dev_name, service as ServiceModBusCfg, (ushort)REGISTER_57890, regValues);

                //Reset Power history
                if (result != null && result.Success)
                {
                    // The history sequence runs only after the 57890 write succeeds. A failed or
                    // null result takes the else branch and becomes -2, replacing the write's own
                    // result.
                    if (m_IsReset_Power_History)
                    {
                        // If this read returns null, the sequence is skipped and the successful
                        // 57890 result is returned.
                        ushort[] intPeriodValues = protocolModBus.ReadOperation(REGISTER_57355_INTEGRATION_PERIOD, 1);
                        if (intPeriodValues != null)
                        {
                            // The temporary period must differ from the current one. It is 300
                            // unless the device already uses 300, in which case it is 120: a
                            // current value of 900 gives 300, and a current value of 300 gives
                            // 120.
                            ushort tempVal = 300;
                            ushort currentIntPeriod = intPeriodValues[0];
                            if (currentIntPeriod == 300)
                                tempVal = 120;

                            // Set integration period to temporary value.
                            intPeriodValues[0] = tempVal;
                            ICmdResult failure = null;
                            // All four writes run even if one of them fails, and FirstFailure
                            // keeps the earliest failed step.
                            result = protocolModBus.Write(s_dev_name, modBuscfg, REGISTER_57355_INTEGRATION_PERIOD, intPeriodValues);
                            failure = FirstFailure(failure, result);
                            ushort[] CmdValues = new ushort[] { 161 };

                            // Command to reset peak power.
                            // As integration period is set to temporary value peak power is deleted.
                            result = protocolModBus.Write(s_dev_name, modBuscfg, REGISTER_57856_COMMAND, CmdValues);
                            failure = FirstFailure(failure, result);

                            //Set integration period to original value.
                            intPeriodValues[0] = currentIntPeriod;
                            // The first failed step, if any, is returned; otherwise the result of
                            // the final command write.
                            result = protocolModBus.Write(s_dev_name, modBuscfg, REGISTER_57355_INTEGRATION_PERIOD, intPeriodValues);
                            failure = FirstFailure(failure, result);

                            // Command to reset peak power.
                            // As integration period is set back to original peak power is deleted.
                            result = protocolModBus.Write(s_dev_name, modBuscfg, REGISTER_57856_COMMAND, CmdValues);
                            // A failure from any of the first three writes overrides the result of
                            // the last command write.
                            if (failure != null)
                                result = failure;
                        }
                    }
                }
                else
                {
                    result = new CmdResult(s_dev_name, service.ServiceName, -2);
                }
            }
            else
            {
                result = new CmdResult(s_dev_name, service.ServiceName, -2);
            }

            return result;
        }
    }
}
