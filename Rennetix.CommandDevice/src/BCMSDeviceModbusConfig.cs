/*
 * Reads and writes the Modbus address and parity settings of a device over a text command
 * protocol. The constructor takes an address command from the XML attribute "Command1" and a
 * parity command from "Command2". ReadServiceForced sends the address command and then the parity
 * command, parsing each reply into the CSectionContentModbusBCMS held in m_serviceValue, and stops
 * at the first failed write. WriteServiceForced sends the PB1 address, then the PB2 address, then
 * the parity, skipping the later writes after a failure.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using System.Threading;
using Rennetix.Device;
using Rennetix.Driver;
using Rennetix.Protocol;
using Rennetix.ProtocolCommand;
using Rennetix.Services;
using Rennetix.Manager;

namespace Rennetix.CommandDevice
{
    public class BCMSDeviceModbusConfig : DeviceValue
    {
        protected const string XML_ATTR_Command_A = "Command1";
        protected const string XML_ATTR_Command_P = "Command2";
        /// <summary>
        /// Both stay empty if the node or the matching attribute is missing.
        /// </summary>
        protected string m_a_Command = string.Empty;
        protected string m_p_Command = string.Empty;


        public BCMSDeviceModbusConfig(XElement xml_node_param)
        {
            m_protoValue = new CommandValue();
            m_serviceValue = new CSectionContentModbusBCMS();

            if (xml_node_param != null)
            {	// node have attribute
                XAttribute attr = xml_node_param.Attribute(XML_ATTR_Command_A);
                if (attr != null)
                {
                    m_a_Command = attr.Value;
                }
                else
                {// use default initial value
                }

                attr = xml_node_param.Attribute(XML_ATTR_Command_P);
                if (attr != null)
                {
                    m_p_Command = attr.Value;
                }
                else
                {// use default initial value
                }
            }
            else
            {   // node is null
                // use default value
            }
        }

        protected override void UpdateServiceValue(object cacheParam = null)
        {
        }

        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {   // only one read param for all services in this device.
            ICmdResult retResult;
            string strResponse = string.Empty;
            string strCommand = m_a_Command;

            string strParity = m_p_Command;

            ServiceCommandCfg commandCfg = this.Cfg as ServiceCommandCfg;
            CSectionContentModbusBCMS sectionContent = this.m_serviceValue as CSectionContentModbusBCMS;
            ProtocolCommand.ProtocolCommand protocol = this.Protocol as ProtocolCommand.ProtocolCommand;
            if (protocol != null)
            {
                retResult = protocol.Write(s_dev_name, commandCfg, strCommand);
                Thread.Sleep(200);
                // An unsuccessful result is returned at once and a null result becomes -2, so the
                // parity query is sent only after a successful address query.
                if (retResult != null && retResult.Success)
                {
                    strResponse = protocol.ReadOperation();
                    var strArr = strResponse.Split('\n');
                    strArr = strArr.Where(p => p != string.Empty).ToArray<string>();
                    // If no line contains "PN1 is", both addresses keep their earlier values.
                    var strFindPro = strArr.FirstOrDefault(p => p.Contains("PN1 is"));
                    if (strFindPro != null)
                    {
                        string[] strPB1PB2 = strFindPro.Split(',');
                        string[] subStr1 = strPB1PB2[0].Split(' ');
                        // The part before the first comma is split on single spaces, and the sixth
                        // word, with any trailing period removed, is the PB1 address; a first part
                        // of six words ending in "3." gives 3.
                        sectionContent.PBOneAddress = Convert.ToInt32(subStr1[5].Trim().TrimEnd('.'));
                        if (strArr.Any(p => p.Contains("PN2 is")))
                        {
                            subStr1 = strPB1PB2[1].Split(' ');
                            // The PB2 address is the fourth word of the part after the first
                            // comma. That part begins with a space, so " PN2 is 4." splits into
                            // "", "PN2", "is" and "4." and gives 4. Without any "PN2 is" line the
                            // address is set to 0.
                            sectionContent.PBTwoAddress = Convert.ToInt32(subStr1[3].Trim().TrimEnd('.'));
                        }
                        else
                            sectionContent.PBTwoAddress = 0;
                    }
                }
                else return retResult ?? new CmdResult(s_dev_name, commandCfg.ServiceName, -2);

                Thread.Sleep(200);

                retResult = protocol.Write(s_dev_name, commandCfg, strParity);
                Thread.Sleep(200);
                if (retResult != null && retResult.Success)
                {
                    strResponse = protocol.ReadOperation();
                    var strArr = strResponse.Split('\n');
                    strArr = strArr.Where(p => p != string.Empty).ToArray<string>();
                    // "Odd" is tested before "Even", so a reply naming both reads as Odd, and a
                    // reply naming neither reads as None.
                    if (strArr.Any(p => p.Contains("Odd")))
                        sectionContent.Parity = ModbusParity.Odd;
                    else if (strArr.Any(p => p.Contains("Even")))
                        sectionContent.Parity = ModbusParity.Even;
                    else
                        sectionContent.Parity = ModbusParity.None;
                }
                else return retResult ?? new CmdResult(s_dev_name, commandCfg.ServiceName, -2);

                // Success reports m_serviceValue, which now holds both addresses and the parity.
                retResult = new CmdResultOK(s_dev_name, commandCfg.ServiceName, m_serviceValue);
            }
            else
            {// responce with error
                retResult = new CmdResult(s_dev_name, commandCfg.ServiceName, -2);
            }

            return retResult;
        }

        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult result = null;
            ProtocolCommand.ProtocolCommand protocolCmd = this.Protocol as ProtocolCommand.ProtocolCommand;
            ServiceCommandCfg cmdCfg = this.Cfg as ServiceCommandCfg;

            CSectionContentModbusBCMS sectionContent = value as CSectionContentModbusBCMS;

            if (sectionContent != null)
            {
                // Each address command is the address command with the panel-board number 1 or 2
                // appended, then a space and the address; an address of 3 for PB1 is sent as the
                // command text followed by "1 3".
                string sendCommand = string.Format("{0}{1} {2}", m_a_Command, "1", sectionContent.PBOneAddress);
                result = protocolCmd.Write(s_dev_name, cmdCfg, sendCommand);

                Thread.Sleep(200);

                sendCommand = string.Format("{0}{1} {2}", m_a_Command, "2", sectionContent.PBTwoAddress);
                // This write and the parity write go out only if every earlier write succeeded;
                // otherwise the failing result is returned.
                if (result != null && result.Success) result = protocolCmd.Write(s_dev_name, cmdCfg, sendCommand);

                Thread.Sleep(200);

                // Parity is sent as one letter after a space: e for Even, o for Odd and n for any
                // other value.
                if (sectionContent.Parity == ModbusParity.Even)
                {
                    sendCommand = string.Format("{0} {1}", m_p_Command, "e");
                }
                else if (sectionContent.Parity == ModbusParity.Odd)
                {
                    sendCommand = string.Format("{0} {1}", m_p_Command, "o");
                }
                else
                    sendCommand = string.Format("{0} {1}", m_p_Command, "n");
                if (result != null && result.Success) result = protocolCmd.Write(s_dev_name, cmdCfg, sendCommand);
            }
            else
            {
                // A value of another type, or null, gets error -2 and nothing is sent.
                result = new CmdResult(s_dev_name, service.ServiceName, -2);
            }

            return result;
        }


    }
}
