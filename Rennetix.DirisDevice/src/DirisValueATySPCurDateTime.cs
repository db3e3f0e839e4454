/*
 * Writes the device's current date and time behind an unlock step. First it checks that the
 * service is available, then it writes a fixed unlock code to the unlock register. Only if that
 * write succeeds does it hand the value on to the base class write.
 */
using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.Services;
using Rennetix.ProtocolModBus;

namespace Rennetix.DirisDevice
{
    public class DirisValueATySPCurDateTime : DirisValueCurDateTime
    {
        private const ushort UNLOCK_ADDRESS = 58112;
        private const ushort UNLOCK_CODE = 6825;
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult mCmdResult = null;

            ServiceModBusCfg m_service_cfg = service as ServiceModBusCfg;
            ProtocolModBus.ProtocolModBus mProtocolModBus = protocol as ProtocolModBus.ProtocolModBus;
            
            // The payload is a single register holding only the unlock code.
            ModBusValue registerCode = new ModBusValue(new ushort[] { UNLOCK_CODE });
            if (CheckTheAvailablityOfThisService(service, protocol))
            {
                mCmdResult = mProtocolModBus.Write(s_dev_name, m_service_cfg, UNLOCK_ADDRESS, registerCode.ValueAsRegisters);
                // If the unlock write succeeds, the result becomes an OK carrying the value. If it
                // fails or returns null, the result is code -2.
                if (mCmdResult != null && mCmdResult.Success == true)
                    mCmdResult = new CmdResultOK(s_dev_name, m_service_cfg.ServiceName, value);
                else
                    mCmdResult = new CmdResult(s_dev_name, m_service_cfg.ServiceName, -2);

                if (mCmdResult == null)
                {
                    mCmdResult = new CmdResult(s_dev_name, m_service_cfg.ServiceName, -1);
                }
            }
            else
                mCmdResult = new CmdResult(s_dev_name, service.ServiceName, -1, string.Format("Device is not in good configuration, respective module not present"));
            
            // A failed availability check (-1) or a failed unlock (-2) is returned as is.
            // Otherwise the base write's result replaces the interim OK.
            if (mCmdResult.Success)
            {
                mCmdResult = base.WriteServiceForced(s_dev_name, service, value, protocol);
            }
           
            return mCmdResult;
        }
    }
}
