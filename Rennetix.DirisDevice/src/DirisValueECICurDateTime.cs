/*
 * Writes the date and time on a device only after unlocking it. When
 * CheckTheAvailablityOfThisService confirms the service, one unlock code goes to a fixed register,
 * and the inherited write runs only if that step reports success. An unavailable service gives
 * code -1 with a message, and a failed unlock gives ERROR_INVALID_PARAMETER.
 */
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;

namespace Rennetix.DirisDevice
{
    public class DirisValueECICurDateTime : DirisValueCurDateTime
    {

        private const ushort UNLOCK_ADDRESS = 0xE300;     
        private const ushort UNLOCK_CODE = 0x1AA9;



        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult cmd_result = null;
            ServiceModBusCfg serviceModBus_cfg = service as ServiceModBusCfg;
            ProtocolModBus.ProtocolModBus p_mb = protocol as ProtocolModBus.ProtocolModBus;

            ModBusValue reQValue = new ModBusValue(new ushort[] { UNLOCK_CODE });

            if (CheckTheAvailablityOfThisService(service, protocol))
            {
                // The unlock uses the service's Modbus configuration but its own fixed address,
                // not the configured one.
                cmd_result = p_mb.Write(s_dev_name, serviceModBus_cfg, UNLOCK_ADDRESS, reQValue.ValueAsRegisters);
                if ((null != cmd_result) && (cmd_result.Success == true))
                    cmd_result = new CmdResultOK(s_dev_name, serviceModBus_cfg.ServiceName, value);
                else
                    cmd_result = new CmdResult(s_dev_name, serviceModBus_cfg.ServiceName, CmdResult.ERROR_INVALID_PARAMETER);

                if (null == cmd_result)
                {
                    cmd_result = new CmdResult(s_dev_name, serviceModBus_cfg.ServiceName, -1);
                }
            }
            else
                cmd_result = new CmdResult(s_dev_name, service.ServiceName, -1, string.Format("Device is not in good configuration, respective module not present"));

            // The OK result built above only gates this call; the returned result is whatever the
            // inherited write produces.
            if (cmd_result.Success)
            {
                cmd_result = base.WriteServiceForced(s_dev_name, service, value, protocol);
            }
            
            return cmd_result;
        }

 
    }



}
