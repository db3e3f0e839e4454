/*
 * Reads and writes main-breaker settings of a device as a text command exchange. ReadServiceForced
 * sends three fixed queries in order ("m1 425", "m1_468", "m2_468"), reading the reply after each
 * one, and copies a bit-packed option word and two full-load numbers into the
 * CSectionContentMainBreakerBCMS held in m_serviceValue. It stops at the first failed query.
 * WriteServiceForced packs the same fields back into three commands: the first is built from the
 * "Command" XML attribute and the other two from fixed prefixes. Fixed sleeps separate every write
 * and read.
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
    public class BCMSDeviceMainBreaker : DeviceValue
    {
        protected const string XML_ATTR_Command = "Command";
        /// <summary>
        /// Used only by WriteServiceForced, because the read queries are fixed strings; it stays
        /// empty when the XML node or the attribute is missing.
        /// </summary>
        protected string m_Command = String.Empty;

        public BCMSDeviceMainBreaker(XElement xml_node_param)
        {
            m_protoValue = new CommandValue();
            // Shared with every read, which updates this object's fields in place.
            m_serviceValue = new CSectionContentMainBreakerBCMS();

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

        protected override void UpdateServiceValue(object cacheParam = null)
        {
        }

        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {   // only one read param for all services in this device.
            ICmdResult retResult;
            string strResponse = string.Empty;
            string strCommand;

            ServiceCommandCfg commandCfg = this.Cfg as ServiceCommandCfg;
            ProtocolCommand.ProtocolCommand protocol = this.Protocol as ProtocolCommand.ProtocolCommand;
            CSectionContentMainBreakerBCMS sectionContent = this.m_serviceValue as CSectionContentMainBreakerBCMS;
            if (protocol != null)
            {
                strCommand = string.Format("{0}", "m1 425");
                retResult = protocol.Write(s_dev_name, commandCfg, strCommand);
                Thread.Sleep(300);
                if (retResult != null && retResult.Success)
                {
                    strResponse = protocol.ReadOperation();
                    var strArr = strResponse.Split('\n');
                    strArr = strArr.Where(p => p != string.Empty).ToArray<string>();

                    // Every line that starts with " 425" is decoded, so when several match the
                    // last one's bits win; when none match, the fields keep their earlier values.
                    foreach (string singleStr in strArr)
                    {
                        if (singleStr.StartsWith(" 425"))
                        {
                            int lIndex = singleStr.IndexOf('(');
                            int rIndex = singleStr.IndexOf(')');
                            // The number is the trimmed text between the first '(' and the first
                            // ')' of the line. For example, 51200 (0xC800) gives OneSetMainOption
                            // with ground required and the current-loss check on, and neutral not
                            // required.
                            int value = Convert.ToInt32(singleStr.Substring(lIndex + 1, rIndex - lIndex - 1).Trim());

                            // Any value & 0 equals 0, so this always sets NoSetMainOption first;
                            // the two checks below then override it when bit 0x0800 or 0x1000 is
                            // set.
                            if ((value & 0x0000) == 0x0000)
                                sectionContent.MainCTOption = BCMSCTOption.NoSetMainOption;
                            if ((value & 0x0800) == 0x0800)
                                sectionContent.MainCTOption = BCMSCTOption.OneSetMainOption;

                            // Checked after 0x0800, so when both bits are set TwoSetMainOption wins.
                            // For example 0x3800 gives TwoSetMainOption with neutral required.
                            if ((value & 0x1000) == 0x1000)
                                sectionContent.MainCTOption = BCMSCTOption.TwoSetMainOption;

                            if ((value & 0x2000) == 0x2000)
                                sectionContent.IsNeutralRequired = true;
                            else
                                sectionContent.IsNeutralRequired = false;

                            if ((value & 0x4000) == 0x4000)
                                sectionContent.IsGroundRequired = true;
                            else
                                sectionContent.IsGroundRequired = false;

                            if ((value & 0x8000) == 0x8000)
                                sectionContent.IsCheckCurrentLoss = true;
                            else
                                sectionContent.IsCheckCurrentLoss = false;
                        }
                    }
                }
                else return retResult ?? new CmdResult(s_dev_name, commandCfg.ServiceName, -2);
                // Reached only after a successful first query. An unsuccessful result returns at
                // once and a null result becomes -2; in either case the fields already set stay in
                // the service value.
                Thread.Sleep(200);

                strCommand = string.Format("{0}","m1_468");
                retResult = protocol.Write(s_dev_name, commandCfg, strCommand);
                Thread.Sleep(200);
                if (retResult != null && retResult.Success)
                {
                    strResponse = protocol.ReadOperation();
                    var strArr = strResponse.Split('\n');
                    // Only the first non-empty line starting with " 468" is used; if there is
                    // none, PB1FullLoad keeps its previous value.
                    var strFindSec = strArr.Where(p => p != string.Empty && p.StartsWith(" 468")).FirstOrDefault();
                    if (!string.IsNullOrEmpty(strFindSec))
                    {
                        int lIndex = strFindSec.IndexOf('(');
                        int rIndex = strFindSec.IndexOf(')');
                        sectionContent.PB1FullLoad = Convert.ToInt32(strFindSec.Substring(lIndex + 1, rIndex - lIndex - 1).Trim());
                    }
                }
                else return retResult ?? new CmdResult(s_dev_name, commandCfg.ServiceName, -2);
                Thread.Sleep(200);

                strCommand = string.Format("{0}", "m2_468");
                retResult = protocol.Write(s_dev_name, commandCfg, strCommand);
                Thread.Sleep(200);
                if (retResult != null && retResult.Success)
                {
                    strResponse = protocol.ReadOperation();
                    var strArr = strResponse.Split('\n');
                    var strFindSec = strArr.Where(p => p != string.Empty && p.StartsWith(" 468")).FirstOrDefault();
                    // Unlike PB1, a missing " 468" line for the second board sets PB2FullLoad to
                    // 180.
                    if (!string.IsNullOrEmpty(strFindSec))
                    {
                        int lIndex = strFindSec.IndexOf('(');
                        int rIndex = strFindSec.IndexOf(')');
                        sectionContent.PB2FullLoad = Convert.ToInt32(strFindSec.Substring(lIndex + 1, rIndex - lIndex - 1).Trim());
                    }
                    else
                        sectionContent.PB2FullLoad = 180; // default setting
                }
                else return retResult ?? new CmdResult(s_dev_name, commandCfg.ServiceName, -2);

                // Success reports m_serviceValue, which now holds the option word fields and both
                // full-load values.
                retResult = new CmdResultOK(s_dev_name, commandCfg.ServiceName, m_serviceValue);
            }
            else
            {// responce with error
                // Without a ProtocolCommand, error -2 is returned and nothing is sent.
                retResult = new CmdResult(s_dev_name, commandCfg.ServiceName, -2);
            }

            return retResult;
        }

        /// <summary>
        /// Builds three commands from the section content and sends them through this.Protocol; the
        /// protocol argument is not used.
        /// </summary>
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult result = null;
            ProtocolCommand.ProtocolCommand protocolCmd = this.Protocol as ProtocolCommand.ProtocolCommand;
            ServiceCommandCfg cmdCfg = this.Cfg as ServiceCommandCfg;

            CSectionContentMainBreakerBCMS sectionContent = value as CSectionContentMainBreakerBCMS;
            // The option and flag bits are packed the same way the read unpacks them. For example,
            // OneSetMainOption with ground required gives 0x0800 | 0x4000 = 18432, sent as the decimal
            // "18432".
            int arg1 = 0; // update write argument using section content.
            // At most one of the three option checks can match, and NoSetMainOption adds no bit,
            // so the option field contributes 0, 0x0800 or 0x1000.
            if (sectionContent.MainCTOption == BCMSCTOption.NoSetMainOption) arg1 |= 0x0000;
            if (sectionContent.MainCTOption == BCMSCTOption.OneSetMainOption) arg1 |= 0x0800;
            if (sectionContent.MainCTOption == BCMSCTOption.TwoSetMainOption) arg1 |= 0x1000;
            if (sectionContent.IsNeutralRequired) arg1 |= 0x2000;
            if (sectionContent.IsGroundRequired) arg1 |= 0x4000;
            if (sectionContent.IsCheckCurrentLoss) arg1 |= 0x8000;

            // The command is m_Command, an underscore and arg1 in decimal; with an empty m_Command
            // it starts with the underscore.
            string sendCommand = string.Format("{0}_{1}", m_Command, arg1.ToString());
            // The sequence stops at the first failed write, and that result is returned.
            result = protocolCmd.Write(s_dev_name, cmdCfg, sendCommand);

            Thread.Sleep(200);

            // Full-load values are sent as decimal text after fixed prefixes; for example, a
            // PB1FullLoad of 180 gives "M1_468_468_180".
            sendCommand = string.Format("{0}_{1}", "M1_468_468", sectionContent.PB1FullLoad.ToString());
            if (result != null && result.Success) result = protocolCmd.Write(s_dev_name, cmdCfg, sendCommand);

            Thread.Sleep(200);

            sendCommand = string.Format("{0}_{1}", "M2_468_468", sectionContent.PB2FullLoad.ToString());
            if (result != null && result.Success) result = protocolCmd.Write(s_dev_name, cmdCfg, sendCommand);

            // This final pause runs even when an earlier write failed, and so do the two pauses
            // before it.
            Thread.Sleep(200);

            return result;
        }
    }
}
