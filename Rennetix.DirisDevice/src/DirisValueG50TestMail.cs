/*
 * Makes the G50 send a test email by unlocking, writing 1 to the register at m_Address and saving.
 * Nothing is read back; UpdateServiceValue is empty.
 */
using System.Xml.Linq;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;

namespace Rennetix.DirisDevice
{
    public class DirisValueG50TestMail : DirisValueDirisMeterG50Configuration
    {
        private const int sendEmailCommandValue = 1;
        public DirisValueG50TestMail(XElement xml_node_param) : base(xml_node_param)
        {
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CTestMail();
        }
        protected override void UpdateServiceValue(object cacheParam = null)
        {
        }

        public override ICmdResult WriteServiceForced(string s_dev_name, Protocol.ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult res = null;

            // Get extra params from config

            ushort[] rawVals = new ushort[1];

            ProtocolModBus.ProtocolModBus protocolMB = protocol as ProtocolModBus.ProtocolModBus;
            ProtocolModBus.ServiceModBusCfg svc = service as ProtocolModBus.ServiceModBusCfg;

            // The content of value is not used to build the write. It is only passed on to the
            // unlock and save calls.
            res = UnlockRegister(s_dev_name, service, value, protocol);
            if (res != null && res.Success)
            {
                rawVals[0] = 1;
                res = protocolMB.Write(s_dev_name, svc, m_Address, rawVals);
                if (res != null && res.Success)
                {
                    res = SaveRegister(s_dev_name, svc, value, protocol);
                }
            }
            else
            {
                // Only an unlock failure is mapped to ERR_CMD_FAILED. A write or save failure
                // returns that step's own result.
                res = new CmdResult(s_dev_name, svc.ServiceName, (int)ErrCode.ERR_CMD_FAILED);
            }
            return res;
        }
    }
}
