/*
 * Sends a command text supplied by the caller to a device and returns the raw reply as a string
 * without parsing it. The command comes from a CReadCommandProtocolParam passed as the read
 * parameter, and the reply is stored in the CReadProtocol service value obtained for that
 * parameter.
 */
using System.Threading;
using Rennetix.Device;
using Rennetix.Driver;
using Rennetix.Protocol;
using Rennetix.ProtocolCommand;
using Rennetix.Services;
using Rennetix.Manager;

namespace Rennetix.CommandDevice
{
    public class BCMSDeviceReadProtocol : DeviceValueWithParam
    {

        public BCMSDeviceReadProtocol()
        {
            m_protoValue = new CommandValue();
            this.SetServiceValue(new CReadProtocol(), null);
        }

        protected override void UpdateServiceValue(object cacheParam = null) { }

        public override ICmdResult ReadServiceForced(string s_dev_name, object readParams)
        {
            ICmdResult result;
            var helper = readParams as CReadCommandProtocolParam;
            var protocol = this.Protocol as ProtocolCommand.ProtocolCommand;
            var commandCfg = this.Cfg as ServiceCommandCfg;
            if (helper != null)
            {
                // The 2000 ms wait before reading lets the full reply reach the buffer; a failed
                // write is returned as it is.
                Thread.Sleep(250);
                result = protocol.Write(s_dev_name, commandCfg, helper.CommandToSend);
                // Any result other than CmdResultOK, including null, is handed back to the caller
                // and nothing is read.
                if (!(result is CmdResultOK))
                    return result;

                Thread.Sleep(2000);
                // The value is looked up by readParams, with CReadProtocol as the type to create,
                // and its content is replaced on every read.
                var drivedReadVal = this.GetOrCreateServiceValue(readParams, typeof(CReadProtocol)) as CReadProtocol;
                CString readContent = new CString();
                readContent.TypedValue = protocol.ReadOperation();
                drivedReadVal.CObjectValue = readContent;
                result = new CmdResultOK(s_dev_name, commandCfg.ServiceName, drivedReadVal);
            }
            else
            {// responce with error
                // A missing read parameter, or one of another type, gets error -2 and nothing is
                // sent.
                result = new CmdResult(s_dev_name, commandCfg.ServiceName, -2);
            }

            return result;
        }

    }
}
