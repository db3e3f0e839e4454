/*
 * Sends the fixed "t" query to the device, waits 500 ms and reads the reply. It then reports
 * success, with the CDateTime created in the constructor as the result value. When the protocol is
 * not a ProtocolCommand, the result carries error code -2 instead.
 */
using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.ProtocolCommand;
using Rennetix.Services;
using System;
using System.Xml.Linq;

namespace Rennetix.CommandDevice
{
    /// <summary>
    /// Sends the "t" setup query; the reply is read but not stored.
    /// </summary>
    public class BCMSDeviceDefaultSetup : DeviceValue
    {
        #region Constructors


        protected const string XML_ATTR_Command = "Command";

        /// <summary>
        /// Taken from the optional Command attribute and left empty when the node or attribute is
        /// absent.
        /// </summary>
        protected string m_Command = string.Empty;
        public BCMSDeviceDefaultSetup(XElement xml_node_param)
        {
            m_protoValue = new CommandValue();
            m_serviceValue = new CDateTime();
            if (xml_node_param != null)
            {
                XAttribute attr = xml_node_param.Attribute(XML_ATTR_Command);
                if (attr != null)
                {
                    m_Command = attr.Value;

                }
                else { }
            }
            else { }
        }
        #endregion

        #region DeviceValue implementation
        protected override void UpdateServiceValue(Object cacheParam = null)
        {
            // Nothing to do.
        }

        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult ret;
            string commandResponse = string.Empty;
            // The query text is fixed and carries no panel number or configured prefix.
            string s_cmd = "t";
            ServiceCommandCfg servicCfg = Cfg as ServiceCommandCfg;
            // This local object is unused; the result carries m_serviceValue, which the query
            // never changes.
            CDateTime rawValue = new CDateTime();

            ProtocolCommand.ProtocolCommand protocolCommand = Protocol as ProtocolCommand.ProtocolCommand;
            if (protocolCommand != null)
            {
                ret = protocolCommand.Write(s_dev_name, servicCfg, s_cmd);
                System.Threading.Thread.Sleep(500);
                // If the write fails, its result is returned as it is, which is null when the
                // protocol returned null.
                if (ret != null && ret.Success)
                {
                    commandResponse = protocolCommand.ReadOperation();
                    var response = commandResponse.Split('\n');
                    ret = new Protocol.CmdResultOK(s_dev_name,
                     servicCfg.ServiceName,
                     m_serviceValue);
                }
            }
            else
            {
                ret = new Protocol.CmdResult(s_dev_name,
                        servicCfg.ServiceName,
                        -2);
            }
            return ret;
        }
        #endregion
    }
}
