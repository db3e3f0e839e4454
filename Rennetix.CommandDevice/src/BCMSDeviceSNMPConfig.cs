/*
 * Reads and writes a device's network and SNMP trap settings through a text command protocol.
 * Reading sends one configured command, waits, reads back the reply and parses "Label: value"
 * lines into the shared CSectionContentSNMPBCMS held in m_serviceValue. Writing sends one prefixed
 * command per setting (JI_, JM_, JG_, JD_, JT_, JE_) in a fixed order and stops at the first
 * failure. Both paths cast the inherited Protocol and Cfg members to ProtocolCommand and
 * ServiceCommandCfg before use.
 */
using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.ProtocolCommand;
using Rennetix.Services;
using System;
using System.Linq;
using System.Xml.Linq;

namespace Rennetix.CommandDevice
{
    public class BCMSDeviceSNMPConfig : DeviceValue
    {
        /// <summary>
        /// Name of the XML attribute whose value becomes the read command; it is looked up only
        /// once, in the constructor.
        /// </summary>
        protected const string XML_ATTR_Command_J = "Command3";


        /// <summary>
        /// Labels are matched with Contains, which is case-sensitive, and the first line containing
        /// a label supplies its value.
        /// </summary>
        protected const string IPAddressStr = "IP Address";
        protected const string SubnetMaskStr = "Subnet Mask";
        protected const string DefaultGatewayStr = "Default Gateway";
        protected const string DNSServerStr = "DNS Server";
        protected const string TrapDestinationStr = "Trap Destination";
        protected const string TrapEnableStr = "Trap Enable";

        /// <summary>
        /// Stays empty when the attribute is missing, and ReadServiceForced then sends an empty
        /// string.
        /// </summary>
        protected string j_Command = string.Empty;

        public BCMSDeviceSNMPConfig(XElement xml_node_param)
        {
            m_protoValue = new CommandValue();
            // This one object is filled in place by every read, so a field whose label is absent
            // from a later reply keeps its earlier value.
            m_serviceValue = new CSectionContentSNMPBCMS();

            if (xml_node_param != null)
            {
                XAttribute o_attr = xml_node_param.Attribute(XML_ATTR_Command_J);
                if (o_attr != null)
                {
                    j_Command = o_attr.Value;
                }
            }
        }

        /// <summary>
        /// Left empty because ReadServiceForced writes the parsed fields straight into
        /// m_serviceValue.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
        }


        /// <summary>
        /// Returns CmdResultOK carrying m_serviceValue when the write succeeds, whether or not the
        /// reply was empty; a failed write returns that failure result instead.
        /// </summary>
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult res;

            string str_result = string.Empty;
            string str_Command = j_Command;

            ServiceCommandCfg tmp_config = Cfg as ServiceCommandCfg;
            CSectionContentSNMPBCMS tmp_value = m_serviceValue as CSectionContentSNMPBCMS;
            ProtocolCommand.ProtocolCommand tmp_proto = Protocol as ProtocolCommand.ProtocolCommand;
            if (tmp_proto != null)
            {
                res = tmp_proto.Write(s_dev_name, tmp_config, str_Command);
                // Waits 500 ms between sending the command and reading the reply.
                System.Threading.Thread.Sleep(500);

                if (res != null && res.Success)
                {
                    // Get result string
                    str_result = tmp_proto.ReadOperation();
                    if (!string.IsNullOrEmpty(str_result))
                    {
                        #region Parser SNMP Config

                        // Only '\n' is a separator, so a trailing '\r' stays on each line; the
                        // Trim on every parsed value removes it.
                        string[] arr_lines = str_result.Split(new char[] { '\n' });
                        arr_lines = arr_lines.Where(p => p != string.Empty).ToArray();

                        // Set to true for any non-empty reply, even when none of the labels match.
                        tmp_value.IsSNMPAvailable = true;
                        //IPAddress
                        if (arr_lines.Any(p => p.Contains(IPAddressStr)))
                        {
                            string str_IPAddr = arr_lines.FirstOrDefault(p => p.Contains(IPAddressStr));
                            // The value is the text between the first and second colon, e.g.
                            // "Label: abc" gives "abc" after Trim; a value that itself contains a
                            // colon is cut at that colon.
                            string[] arr_strs = str_IPAddr.Split(new char[] { ':' });
                            tmp_value.IPAddress = arr_strs[1].Trim();
                        }

                        //SubnetMask
                        if (arr_lines.Any(p => p.Contains(SubnetMaskStr)))
                        {
                            string str_SubnetMask = arr_lines.FirstOrDefault(p => p.Contains(SubnetMaskStr));
                            string[] arr_strs = str_SubnetMask.Split(new char[] { ':' });
                            tmp_value.SubnetMask = arr_strs[1].Trim();
                        }

                        //DefaultGateway
                        if (arr_lines.Any(p => p.Contains(DefaultGatewayStr)))
                        {
                            string str_DefaultGw = arr_lines.FirstOrDefault(p => p.Contains(DefaultGatewayStr));
                            string[] arr_strs = str_DefaultGw.Split(new char[] { ':' });
                            tmp_value.DefaultGateWay = arr_strs[1].Trim();
                        }

                        //DNSServer
                        if (arr_lines.Any(p => p.Contains(DNSServerStr)))
                        {
                            string str_DNS = arr_lines.FirstOrDefault(p => p.Contains(DNSServerStr));
                            string[] arr_strs = str_DNS.Split(new char[] { ':' });
                            tmp_value.DNSServer = arr_strs[1].Trim();
                        }

                        //TrapDestination
                        if (arr_lines.Any(p => p.Contains(TrapDestinationStr)))
                        {
                            string str_TrapDest = arr_lines.FirstOrDefault(p => p.Contains(TrapDestinationStr));
                            string[] arr_strs = str_TrapDest.Split(new char[] { ':' });
                            tmp_value.TrapDestination = arr_strs[1].Trim();
                        }

                        //TrapEnable
                        string str_TrapEnable = arr_lines.FirstOrDefault(p => p.Contains(TrapEnableStr));
                        // Reads the first space-separated token after the first colon and the last
                        // token after the second colon, e.g. "Trap Enable: 1 x: 0" gives "1" (PB1
                        // true) and "0" (PB2 false).
                        if (str_TrapEnable != null)
                        {
                            string[] arr_tmpStrs = str_TrapEnable.Split(new char[] { ':' });
                            string str_4thbyte_value = arr_tmpStrs[1].Trim().Split(new char[] { ' ' }).First();

                            // Any token other than exactly "1" counts as disabled.
                            if (str_4thbyte_value.Trim() == "1")
                                tmp_value.TrapEnablePB1 = true;
                            else
                                tmp_value.TrapEnablePB1 = false;

                            // This needs a second colon on the Trap Enable line.
                            string str_5thbyte_value = arr_tmpStrs[2].Trim().Split(new char[] { ' ' }).Last();

                            if (str_5thbyte_value.Trim() == "1")
                                tmp_value.TrapEnablePB2 = true;
                            else
                                tmp_value.TrapEnablePB2 = false;
                        }
                        #endregion
                    }
                    else
                        tmp_value.IsSNMPAvailable = false;
                }
                else return res ?? new CmdResult(s_dev_name, tmp_config.ServiceName, CmdResult.ERROR_IMPLEMENT);


                // The returned result carries the shared m_serviceValue object itself, not a copy.
                res = new CmdResultOK(s_dev_name, tmp_config.ServiceName, m_serviceValue); return res;
            }
            else
            {
                // Reached when Protocol is not a ProtocolCommand; nothing is sent.
                res = new CmdResult(s_dev_name, tmp_config.ServiceName, CmdResult.ERROR_IMPLEMENT); return res;
            }
        }

        /// <summary>
        /// Sends one command per setting in a fixed order, with a 200 ms pause between them; the
        /// sequence stops at the first failed write, and that result is returned.
        /// </summary>
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, global::Rennetix.Protocol.Protocol protocol)
        {
            // Stays null, and null is returned, when IsSNMPAvailable is false, because no command
            // is sent then.
            ICmdResult res = null;
            ProtocolCommand.ProtocolCommand commandProto = Protocol as ProtocolCommand.ProtocolCommand;
            ServiceCommandCfg commandCfg = Cfg as ServiceCommandCfg;
            CSectionContentSNMPBCMS tmp_value = value as CSectionContentSNMPBCMS;

            if (tmp_value != null)
            {
                if (tmp_value.IsSNMPAvailable == true)
                {

                    //IPAddress
                    string strCommand = string.Format("{0}{1}", "JI_", tmp_value.IPAddress);
                    // Only the first write runs without a check; each later write runs only if the
                    // previous result is non-null and successful.
                    res = commandProto.Write(s_dev_name, commandCfg, strCommand);
                    System.Threading.Thread.Sleep(200);
                    //SubnetMask
                    strCommand = string.Format("{0}{1}", "JM_", tmp_value.SubnetMask);
                    if (res != null && res.Success) res = commandProto.Write(s_dev_name, commandCfg, strCommand);
                    System.Threading.Thread.Sleep(200);
                    //DefaultGateway
                    strCommand = string.Format("{0}{1}", "JG_", tmp_value.DefaultGateWay);
                    if (res != null && res.Success) res = commandProto.Write(s_dev_name, commandCfg, strCommand);
                    System.Threading.Thread.Sleep(200);
                    //DNSServer
                    strCommand = string.Format("{0}{1}", "JD_", tmp_value.DNSServer);
                    if (res != null && res.Success) res = commandProto.Write(s_dev_name, commandCfg, strCommand);
                    System.Threading.Thread.Sleep(200);
                    //TrapDestination
                    strCommand = string.Format("{0}{1}", "JT_", tmp_value.TrapDestination);
                    if (res != null && res.Success) res = commandProto.Write(s_dev_name, commandCfg, strCommand);
                    System.Threading.Thread.Sleep(200);
                    //TrapEnable
                    strCommand = string.Format("{0}{1},{2}", "JE_",
                        tmp_value.TrapEnablePB1 == true ? 1 : 0,
                        tmp_value.TrapEnablePB2 == true ? 1 : 0);
                    // The two flags are sent as 1 or 0 separated by a comma, e.g. PB1 on and PB2
                    // off gives "JE_1,0".
                    if (res != null && res.Success) res = commandProto.Write(s_dev_name, commandCfg, strCommand);
                }
            }
            else
            {
                // Reached when value is not a CSectionContentSNMPBCMS; the error names the service
                // from the passed-in service, not from Cfg.
                res = new CmdResult(s_dev_name, service.ServiceName, CmdResult.ERROR_IMPLEMENT);
            }

            return res;
        }
    }
}
