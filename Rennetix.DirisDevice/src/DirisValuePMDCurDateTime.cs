/*
 * Writes the current date and time inside an unlock-and-save sequence: UNLOCK_CODE goes to
 * UNLOCK_ADDRESS, the base class writes the value, and then SAVE_VALUE goes to
 * SAVE_REGISTER_ADDRESS. Each step runs only after the previous one succeeded.
 */
using Rennetix.Device;
using Rennetix.Driver;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;

namespace Rennetix.DirisDevice
{
    public class DirisValuePMDCurDateTime : DirisValueCurDateTime
    {
        private const ushort UNLOCK_ADDRESS = 58112;
        protected const ushort SAVE_REGISTER_ADDRESS = 57856;
        private const ushort UNLOCK_CODE = 1000;
        protected const ushort SAVE_VALUE = 161;

        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult oResult = null;
            ServiceModBusCfg oServiceModbus = service as ServiceModBusCfg;
            // protocol must be a ProtocolModBus and service a ServiceModBusCfg, as both are used
            // unchecked.
            ProtocolModBus.ProtocolModBus oModbus = protocol as ProtocolModBus.ProtocolModBus;
            ModBusValue unlockValue = new ModBusValue(new ushort[] { UNLOCK_CODE });
            ModBusValue saveValue = new ModBusValue(new ushort[] { SAVE_VALUE });
            // A failed unlock returns RS_SEND_INVALID_COMMAND before the base write is tried.
            oResult = oModbus.Write(s_dev_name, oServiceModbus, UNLOCK_ADDRESS, unlockValue.ValueAsRegisters);

            if (oResult != null && oResult.Success == true)
                oResult = new CmdResultOK(s_dev_name, oServiceModbus.ServiceName, value);
            else
                oResult = new CmdResult(s_dev_name, oServiceModbus.ServiceName, (int)LOG_TYPE.RS_SEND_INVALID_COMMAND);

            if (oResult == null)
            {
                oResult = new CmdResult(s_dev_name, oServiceModbus.ServiceName, (int)LOG_TYPE.RS_UNKNOWN_EXCEPTION);
            }
            if (oResult.Success == false)
            {
                return oResult;
            }

            if (oResult.Success == true)
            {
                // A failing base write is returned as it is, and the save step is skipped.
                oResult = base.WriteServiceForced(s_dev_name, service, value, protocol);
            }

            if (oResult != null && oResult.Success == true)
            {
                // The call succeeds only when the save write succeeds too; otherwise the save
                // write's own result is returned.
                oResult = oModbus.Write(s_dev_name, oServiceModbus, SAVE_REGISTER_ADDRESS, saveValue.ValueAsRegisters);
                if (oResult != null && oResult.Success == true)
                {
                    oResult = new CmdResultOK(s_dev_name, oServiceModbus.ServiceName, value);
                }
            }

            return oResult;
        }
    }
}
