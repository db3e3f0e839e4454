/*
 * Reads and writes the panel-board and current-transformer layout of a device over a text command
 * protocol. The constructor takes the command text from the XML attribute "Command1".
 * ReadServiceForced sends that command alone, reads the reply lines and fills the
 * CSectionContentBranchArchitectureBCMS held in m_serviceValue. WriteServiceForced sends the same
 * command followed by the two CT counts and a core-type flag. GetSuitableSolidCoreCTFromValue
 * turns the numbers parsed from the reply into BCMSCTNumber values, and both directions go through
 * this.Protocol cast to ProtocolCommand.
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
    public class BCMSDeviceBranchArchitecture : DeviceValue
    {
        protected const string XML_ATTR_Command = "Command1"; 
        /// <summary>
        /// Stays empty when the node or the attribute is missing; the read then sends an empty
        /// command and the written command starts with a space.
        /// </summary>
        protected string m_Command = String.Empty;

        public BCMSDeviceBranchArchitecture(XElement xml_node_param)
        {
            // The service value object is created once here and reused: each successful read
            // overwrites its fields in place and returns it inside CmdResultOK.
            m_protoValue = new CommandValue();
            m_serviceValue = new CSectionContentBranchArchitectureBCMS();

            if (xml_node_param != null)
            {	// node have attribute
                XAttribute attr = xml_node_param.Attribute(XML_ATTR_Command);
                if (attr != null)
                {
                    m_Command = attr.Value;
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

        /// <summary>
        /// Does nothing; in this class the fields of the service value are set by
        /// ReadServiceForced.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
        }

        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {   // only one read param for all services in this device.
            ICmdResult retResult;
            string strResponse = string.Empty;
            string strCommand = m_Command;

            ServiceCommandCfg commandCfg = this.Cfg as ServiceCommandCfg;
            CSectionContentBranchArchitectureBCMS sectionContent = this.m_serviceValue as CSectionContentBranchArchitectureBCMS;
            ProtocolCommand.ProtocolCommand protocol = this.Protocol as ProtocolCommand.ProtocolCommand;
            if (protocol != null)
            {
                retResult = protocol.Write(s_dev_name, commandCfg, strCommand);
                // Pauses half a second after the write before the reply is read from the protocol.
                Thread.Sleep(500);
                // An unsuccessful non-null result falls through both branches and is returned
                // unchanged; only a null result is replaced by error code -2.
                if (retResult != null && retResult.Success)
                {
                    strResponse = protocol.ReadOperation();
                    var strArr = strResponse.Split('\n');
                    // Empty entries, such as the one after a trailing newline, are dropped before
                    // the lines are searched.
                    strArr = strArr.Where(p => p != string.Empty).ToArray<string>();

                    // A reply line containing "PB2 is 0" means a single panel board, and the
                    // second board's CT count is cleared to CTNone; otherwise two boards are
                    // assumed and that count is filled further down.
                    if (strArr.Any(p => p.Contains("PB2 is 0")))
                    {
                        sectionContent.NumberOfPanelBoard = BCMSNoPanelBoard.One;
                        sectionContent.PBTwoCTCount = BCMSCTNumber.CTNone;
                    }
                    else
                    {
                        sectionContent.NumberOfPanelBoard = BCMSNoPanelBoard.Two;
                    }

                    // Solid core is chosen only when some line says "Not Split Core"; a reply
                    // without that text yields SplitCoreCT.
                    if (strArr.Any(p => p.Contains("Not Split Core")))
                        sectionContent.TypeOfCT = BCMSCTType.SolidCoreCT;
                    else
                        sectionContent.TypeOfCT = BCMSCTType.SplitCoreCT;


                    var strFindSolidPB1 = strArr.FirstOrDefault(p => p.Contains("CT's on PB1"));
                    if (strFindSolidPB1 != null)
                    {
                        // The PB1 count is the two characters just before the first comma of that
                        // line. For example, a line whose text before the comma ends in "36"
                        // yields 36 and so CT36; a one-digit count preceded by a space is cleaned
                        // by Trim.
                        int pb2Index = strFindSolidPB1.IndexOf(',');
                        strFindSolidPB1 = strFindSolidPB1.Substring(pb2Index-2, 2);

                        sectionContent.PBOneCTCount = GetSuitableSolidCoreCTFromValue(Convert.ToInt32(strFindSolidPB1.Trim()));
                    }
                    // PB2 is parsed only when two boards were found above, so a one-board reply
                    // keeps PBTwoCTCount at CTNone.
                    if (sectionContent.NumberOfPanelBoard == BCMSNoPanelBoard.Two)
                    { // get PB2 solid core info
                        var strFindSolidPB2 = strArr.FirstOrDefault(p => p.Contains("CT's on PB2"));
                        if (strFindSolidPB2 != null)
                        {
                            // 15 is the length of "CT's on PB2 is ", so the two characters right
                            // after that phrase are taken; "CT's on PB2 is 18" gives "18" and so
                            // CT18.
                            int pb2Index = strFindSolidPB2.IndexOf("CT's on PB2 is ");
                            strFindSolidPB2 = strFindSolidPB2.Substring(pb2Index + 15, 2);

                            sectionContent.PBTwoCTCount = GetSuitableSolidCoreCTFromValue(Convert.ToInt32(strFindSolidPB2.Trim()));
                        }

                    }
                    // The result carries the same m_serviceValue object that was just updated.
                    retResult = new CmdResultOK(s_dev_name, commandCfg.ServiceName, m_serviceValue);
                }
                else if (retResult == null)
                    retResult = new CmdResult(s_dev_name, commandCfg.ServiceName, -2);
            }
            else
            {// responce with error
                // Without a ProtocolCommand the read reports -2 and sends nothing.
                retResult = new CmdResult(s_dev_name, commandCfg.ServiceName, -2);
            }

            return retResult;
        }

        /// <summary>
        /// Maps a CT count read from the device to its enum value; any count not listed, such as 6
        /// or 80, maps to CTNone.
        /// </summary>
        private BCMSCTNumber GetSuitableSolidCoreCTFromValue(int val)
        {
            BCMSCTNumber retVal = BCMSCTNumber.CTNone;
            // Only the counts 12 through 72 in steps of 6 have a named value.
            switch (val)
            {
                case 0:
                    retVal = BCMSCTNumber.CTNone;
                    break;
                case 12:
                    retVal = BCMSCTNumber.CT12;
                    break;
                case 18:
                    retVal = BCMSCTNumber.CT18;
                    break;
                case 24:
                    retVal = BCMSCTNumber.CT24;
                    break;
                case 30:
                    retVal = BCMSCTNumber.CT30;
                    break;
                case 36:
                    retVal = BCMSCTNumber.CT36;
                    break;
                case 42:
                    retVal = BCMSCTNumber.CT42;
                    break;
                case 48:
                    retVal = BCMSCTNumber.CT48;
                    break;
                case 54:
                    retVal = BCMSCTNumber.CT54;
                    break;
                case 60:
                    retVal = BCMSCTNumber.CT60;
                    break;
                case 66:
                    retVal = BCMSCTNumber.CT66;
                    break;
                case 72:
                    retVal = BCMSCTNumber.CT72;
                    break;
            }

            return retVal;
        }

        /// <summary>
        /// The protocol argument is not used; the command goes through this.Protocol, as in the
        /// read.
        /// </summary>
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult result = null;
            ProtocolCommand.ProtocolCommand protocolCmd = this.Protocol as ProtocolCommand.ProtocolCommand;
            ServiceCommandCfg cmdCfg = this.Cfg as ServiceCommandCfg;

            CSectionContentBranchArchitectureBCMS sectionContent = value as CSectionContentBranchArchitectureBCMS;
            if (sectionContent != null)
            {

                string sendCommand;

                // The command is m_Command, the PB1 and PB2 counts as the integer values of their
                // enums, and a final 0 for solid-core or 1 for split-core CTs, all separated by
                // spaces.
                if (sectionContent.TypeOfCT == BCMSCTType.SolidCoreCT)
                    sendCommand = string.Format("{0} {1} {2} {3}", m_Command,
                        Convert.ToInt32(sectionContent.PBOneCTCount).ToString(),
                        Convert.ToInt32(sectionContent.PBTwoCTCount).ToString(),
                        0.ToString()
                        );
                else
                    sendCommand = string.Format("{0} {1} {2} {3}", m_Command,
                        (Convert.ToInt32(sectionContent.PBOneCTCount)).ToString(),
                        (Convert.ToInt32(sectionContent.PBTwoCTCount)).ToString(),
                        1.ToString()
                        );



                // The write result is returned as it is; no reply is read, so the service value is
                // not refreshed here.
                result = protocolCmd.Write(s_dev_name, cmdCfg, sendCommand);
            }
            else
            {
                // Any value that is not a CSectionContentBranchArchitectureBCMS, including null,
                // gets error code -2 and nothing is sent.
                result = new CmdResult(s_dev_name, service.ServiceName, -2);
            }

            return result;
        }
    }
}
