/*
 * Reads and writes a device's panel-board count and voltage, frequency and display options through
 * a text command protocol. Reading sends the Command1 command and reads the count from whether the
 * reply mentions "PB2 is 0", then sends "m1 426" and decodes a bit field shown in parentheses.
 * Writing packs the same options back into one integer and sends it after the Command2 prefix.
 * Both directions use the same bit positions (1, 2, 4, 8, 32, 64, 128), and value 16 is never read
 * or set.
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
    public class BCMSDeviceVoltageArchitecture : DeviceValue
    {
        protected const string XML_ATTR_Command = "Command1";
        protected const string XML_ATTR_M_OV_Command = "Command2";

        protected string m_Command = string.Empty;
        /// <summary>
        /// Prefix for the write command; WriteServiceForced joins it to the packed value with an
        /// underscore.
        /// </summary>
        protected string m_OV_Command = string.Empty;

        public BCMSDeviceVoltageArchitecture(XElement xml_node_param)
        {
            m_protoValue = new CommandValue();
            m_serviceValue = new CSectionContentVoltageArchitectureBCMS();

            if (xml_node_param != null)
            {
                XAttribute o_attr = xml_node_param.Attribute(XML_ATTR_Command);
                if (o_attr != null)
                {
                    m_Command = o_attr.Value;
                }

                o_attr = xml_node_param.Attribute(XML_ATTR_M_OV_Command);
                if (o_attr != null)
                {
                    m_OV_Command = o_attr.Value;
                }
            }
        }


        protected override void UpdateServiceValue(object cacheParam = null)
        {
        }


        /// <summary>
        /// Two command and reply exchanges run in order, with 200 ms pauses; the first failed write
        /// returns its result, or ERROR_IMPLEMENT when that result is null.
        /// </summary>
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult res;

            string str_result = string.Empty;
            string str_Command = m_Command;
            string str_OV_Command = m_OV_Command;

            ServiceCommandCfg tmp_config = Cfg as ServiceCommandCfg;
            CSectionContentVoltageArchitectureBCMS tmp_value = m_serviceValue as CSectionContentVoltageArchitectureBCMS;
            ProtocolCommand.ProtocolCommand tmp_proto = Protocol as ProtocolCommand.ProtocolCommand;
            if (tmp_proto != null)
            {
                res = tmp_proto.Write(s_dev_name, tmp_config, str_Command);
                System.Threading.Thread.Sleep(200);

                if (res != null && res.Success)
                {
                    // Get result string
                    str_result = tmp_proto.ReadOperation();

                    #region Parser C-2 Result
                    // An empty reply gives no lines, and the count check below then falls through
                    // to Two.
                    string[] arr_lines = str_result.Split(new char[] { '\n' });
                    arr_lines = arr_lines.Where(p => p != string.Empty).ToArray();
                    //Parser Number of Panel Board
                    if (arr_lines.Any(p => p.Contains("PB2 is 0")))
                    {
                        tmp_value.NumberOfPanelBoard = BCMSNoPanelBoard.One;
                    }
                    else
                    {
                        tmp_value.NumberOfPanelBoard = BCMSNoPanelBoard.Two;
                    }

                    #endregion
                }
                else return res ?? new CmdResult(s_dev_name, tmp_config.ServiceName, CmdResult.ERROR_IMPLEMENT);
                // Pause between the end of the first exchange and the second command.
                System.Threading.Thread.Sleep(200);

                res = tmp_proto.Write(s_dev_name, tmp_config, "m1 426");
                System.Threading.Thread.Sleep(200);

                if (res != null && res.Success)
                {
                    // Get result string
                    str_result = tmp_proto.ReadOperation();

                    #region Parser M1 426 result

                    string[] arr_lines = str_result.Split(new char[] { '\n' });
                    arr_lines = arr_lines.Where(p => p != string.Empty).ToArray();

                    // Only a line starting with a space followed by "426" is used; without one,
                    // every voltage field keeps its earlier value in the shared m_serviceValue.
                    string str_bit3_value = arr_lines.FirstOrDefault(p => p.StartsWith(" 426"));
                    if (str_bit3_value != null)
                    {
                        int pos_open_branket = str_bit3_value.IndexOf('(');
                        int pos_close_branket = str_bit3_value.IndexOf(')');

                        // Takes the text between the first '(' and the first ')' as a decimal
                        // integer, e.g. "... (162)" gives 162.
                        int byteValue = Convert.ToInt32(str_bit3_value.Substring(pos_open_branket + 1, pos_close_branket - pos_open_branket - 1).Trim());

                        // Bits 1, 2, 4, 8 (120, 220, 140, 240 V) map by order onto the service enum values 0 to 3.
                        // These checks do not exclude each other, so if several voltage bits are
                        // set the highest one wins; e.g. 41 gives TwoSwitchedVoltageForEachPanel (240 V) and Freq50.
                        if (((byteValue) & 1) == 1) tmp_value.VoltageOption = BCMSVoltageOption.Basic;
                        if (((byteValue) & 2) == 2) tmp_value.VoltageOption = BCMSVoltageOption.OneVoltageToBothPanels;
                        if ((byteValue & 4) == 4) tmp_value.VoltageOption = BCMSVoltageOption.TwoVoltageForEachPanel;
                        if ((byteValue & 8) == 8) tmp_value.VoltageOption = BCMSVoltageOption.TwoSwitchedVoltageForEachPanel;

                        // With 162 = 128 + 32 + 2, this gives Freq50, IsKWinHundredth false,
                        // IsSetHighVoltageBoard true and OneVoltageToBothPanels.
                        if ((byteValue & 32) == 32)
                            tmp_value.IsSetFiftyHz = BCMSFrequencyOption.Freq50;
                        else
                            tmp_value.IsSetFiftyHz = BCMSFrequencyOption.Freq60;

                        if ((byteValue & 64) == 64)
                            tmp_value.IsKWinHundredth = true;
                        else
                            tmp_value.IsKWinHundredth = false;

                        if ((byteValue & 128) == 128)
                            tmp_value.IsSetHighVoltageBoard = true;
                        else
                            tmp_value.IsSetHighVoltageBoard = false;
                    }
                    #endregion
                }
                else return res ?? new CmdResult(s_dev_name, tmp_config.ServiceName, CmdResult.ERROR_IMPLEMENT);
                // The result carries the shared m_serviceValue, filled in place by both parsers.
                res = new CmdResultOK(s_dev_name, tmp_config.ServiceName, m_serviceValue); return res;
            }
            else
            {
                res = new CmdResult(s_dev_name, tmp_config.ServiceName, CmdResult.ERROR_IMPLEMENT); return res;
            }
        }


        /// <summary>
        /// Sends one command holding every option as a single integer; the value is written as is,
        /// with no reply read.
        /// </summary>
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, global::Rennetix.Protocol.Protocol protocol)
        {
            ICmdResult res = null;
            ProtocolCommand.ProtocolCommand commandProto = Protocol as ProtocolCommand.ProtocolCommand;
            ServiceCommandCfg commandCfg = Cfg as ServiceCommandCfg;
            CSectionContentVoltageArchitectureBCMS tmp_value = value as CSectionContentVoltageArchitectureBCMS;

            if (tmp_value != null)
            {
                // Only one voltage check can match, so at most one of values 1, 2, 4 and 8 is set,
                // unlike the read side.
                int byteValue = 0;
                if (tmp_value.VoltageOption == BCMSVoltageOption.Basic)
                    byteValue |= (1 << 0); //bit1

                if (tmp_value.VoltageOption == BCMSVoltageOption.OneVoltageToBothPanels)
                    byteValue |= (1 << 1); // bit2

                if (tmp_value.VoltageOption == BCMSVoltageOption.TwoVoltageForEachPanel)
                    byteValue |= (1 << 2); //bit3

                if (tmp_value.VoltageOption == BCMSVoltageOption.TwoSwitchedVoltageForEachPanel)
                    byteValue |= (1 << 3); //bit4

                if (tmp_value.IsSetFiftyHz == BCMSFrequencyOption.Freq50)
                    byteValue |= (1 << 5); //bit6

                if (tmp_value.IsKWinHundredth == true)
                    byteValue |= (1 << 6); //bit7

                if (tmp_value.IsSetHighVoltageBoard == true)
                    byteValue |= (1 << 7); //bit8

                // E.g. OneVoltageToBothPanels, 50 Hz and high-voltage board give 2 | 32 | 128 =
                // 162, sent as the Command2 value followed by "_162".
                string strCommand = string.Format("{0}_{1}", m_OV_Command, byteValue.ToString());
                res = commandProto.Write(s_dev_name, commandCfg, strCommand);
            }
            else
            {
                res = new CmdResult(s_dev_name, service.ServiceName, CmdResult.ERROR_IMPLEMENT);
            }

            return res;
        }
    }
}
