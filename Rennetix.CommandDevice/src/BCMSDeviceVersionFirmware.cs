/*
 * Holds a version string for a device behind a text command protocol, with the read command taken
 * from the "Command" XML attribute. UpdateServiceValue copies the protocol value's
 * CommandValueString into the CVersion service value. ReadServiceForced returns the current
 * m_serviceValue in an OK result when the protocol is a ProtocolCommand, and ERROR_IMPLEMENT
 * otherwise.
 */
using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.ProtocolCommand;
using Rennetix.Services;
using System;
using System.Xml.Linq;

namespace Rennetix.CommandDevice
{
    public class BCMSDeviceVersionFirmware : DeviceValue
    {
        protected const string XML_ATTR_Command = "Command";
        protected string m_Command = string.Empty;

        public BCMSDeviceVersionFirmware(XElement xml_node_param)
        {
            m_protoValue = new CommandValue();
            m_serviceValue = new CVersion();

            if (xml_node_param != null)
            {
                XAttribute o_attr = xml_node_param.Attribute(XML_ATTR_Command);
                if (o_attr != null)
                {
                    m_Command = o_attr.Value;
                }
            }
        }


        /// <summary>
        /// Overwrites Version with the raw command reply text, with no parsing.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            (m_serviceValue as CVersion).Version = (m_protoValue as CommandValue).CommandValueString;
        }


        /// <summary>
        /// Sends nothing; the OK result carries whatever m_serviceValue holds at that moment.
        /// </summary>
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult res;

            string str_result = string.Empty;
            string str_Command = m_Command;

            ServiceCommandCfg tmp_config = Cfg as ServiceCommandCfg;
            CVersion tmp_value = new CVersion();
            ProtocolCommand.ProtocolCommand tmp_proto = Protocol as ProtocolCommand.ProtocolCommand;
            if (tmp_proto != null)
            {
                res = new CmdResultOK(s_dev_name, tmp_config.ServiceName, m_serviceValue); return res;
            }
            else
            {
                res = new CmdResult(s_dev_name, tmp_config.ServiceName, CmdResult.ERROR_IMPLEMENT); return res;
            }
        }

    }
}
