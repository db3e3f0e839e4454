/*
 * Offers one reset choice, which covers the total and partial operating-hours counters, and
 * carries it out over Modbus. A write unlocks the device, writes a counter reset word to register
 * 528 when one was selected, and then saves. Each step runs only if the previous one succeeded.
 * UnlockRegister and SaveRegister come from the base class.
 */
using System;
using Rennetix.Services;
using System.Collections.Generic;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services.Counters;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Class implementing concrete reset features for Diris Resys A, Diris F and Diris D
    /// </summary>
    public class DirisValueResetServicesResysAFD : DirisValueResetServicesATySP
    {
        public DirisValueResetServicesResysAFD()
        {
            m_protoValue = new ModBusValue();
            m_serviceValue = new CResetServices();
        }

        protected override void UpdateServiceValue(Object cacheParam = null)
        {
            CResetServices current = m_serviceValue as CResetServices;
            // The list is rebuilt on every update, so it holds exactly this one service.
            current.AvailableValues = new List<IResetService>();
            IResetService svcResetPartialTimeCounter = new CResetService();
            svcResetPartialTimeCounter.ResetParameters.Add(typeof(ITotalOperatingHoursCounter).FullName);
            svcResetPartialTimeCounter.ResetParameters.Add(typeof(IPartialOperatingHoursCounter).FullName);
            current.AvailableValues.Add(svcResetPartialTimeCounter);
        }

        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult cmdResult;

            ProtocolModBus.ProtocolModBus protoModBus = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg serviceModBus = service as ServiceModBusCfg;

            if (value is CResetServices)
            {
                // 0xFFFF is the no-reset default, kept when no selected service carries a
                // parameter.
                ushort[] cyclesCounterRegValue = new ushort[] { 0xFFFF }; 

                CResetServices resetSvcValue = value as CResetServices;
                foreach (IResetService currentSrv in (resetSvcValue.SelectedValues))
                {
                    foreach (string paramKey in currentSrv.ResetParameters)
                    {
                        cyclesCounterRegValue = this.GetCyclesCounterRegisterValue(paramKey);
                    }
                }

                // The unlock is attempted even when nothing was selected for reset. If it fails,
                // its result is what the caller gets.
                cmdResult = this.UnlockRegister(s_dev_name, service, null, protocol);
                const ushort registerAddress = 528;
                if (cmdResult != null && cmdResult.Success)
                {
                    // 0xFFFF leaves the counters and skips the register write, 0x0000 resets them;
                    // the save step still runs if the unlock succeeded.
                    if(cyclesCounterRegValue[0] != 0xFFFF)
                        cmdResult = protoModBus.Write(s_dev_name, serviceModBus, registerAddress, cyclesCounterRegValue);
                }

                if (cmdResult != null && cmdResult.Success)
                {
                    // The save step runs after a successful unlock even when the register write
                    // was skipped, because cmdResult still holds the unlock result.
                    cmdResult = this.SaveRegister(s_dev_name, service, value, protocol);
                }
            }
            else
            {
                // Code -2 marks a value that is not CResetServices, and nothing is sent to the
                // device.
                cmdResult = new CmdResult(s_dev_name, service.ServiceName, -2);
            }
            return cmdResult;
        }

        /// <summary>
        /// Returns 0x0000 only for the partial operating-hours counter type name. Any other name,
        /// including the total-hours one, returns 0xFFFF. A new array is created on each call.
        /// </summary>
        private ushort[] GetCyclesCounterRegisterValue(string serviceTypeFullName)
        {
            ushort[]  regVal = new ushort[] { 0xFFFF };

            if (serviceTypeFullName == typeof(IPartialOperatingHoursCounter).FullName)
                regVal[0] = 0x0000;
            
            return regVal;
        }
    }
}
