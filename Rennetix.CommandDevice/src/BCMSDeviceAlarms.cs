/*
 * Reads and writes per-panel alarm settings for a device over a command protocol, keeping them in
 * a CSectionContentAlarmsBCMS service value. ReadServiceForced sends one read command per panel.
 * InterpretData and GetAlarmData parse each text reply into a CBCMSAlarm, and the second reply
 * decides whether one or two panels exist. WriteServiceForced takes a filled service value and
 * uses WriteAlarmValues and WriteCommand to send one write per setting, panel 1 first and panel 2
 * only when PBCount is 2. Both paths reach the device through the base class's Protocol and Cfg
 * properties.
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
    public class BCMSDeviceAlarms : DeviceValue
    {
        #region Constructors


        /// <summary>
        /// Name of the XML attribute whose value becomes the prefix of every write command.
        /// </summary>
        protected const string XML_ATTR_Command = "Command";

        /// <summary>
        /// Write-command prefix taken from the configuration XML; it stays at its initial value
        /// when the node or the attribute is missing. Reads use a literal prefix instead.
        /// </summary>
        protected string m_Command = string.Empty;
        /// <summary>
        /// Creates the service value that ReadServiceForced fills and returns, so it exists before
        /// any read.
        /// </summary>
        public BCMSDeviceAlarms(XElement xml_node_param)
        {
            m_protoValue = new CommandValue();
            m_serviceValue = new CSectionContentAlarmsBCMS();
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
        /// <summary>
        /// Empty because ReadServiceForced writes the parsed alarms straight into m_serviceValue.
        /// </summary>
        protected override void UpdateServiceValue(Object cacheParam = null)
        {
            // Nothing to do.
        }

        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult ret;
            string commandResponse = string.Empty;
            string s_cmd;
            ServiceCommandCfg servicCfg = Cfg as ServiceCommandCfg;
            CSectionContentAlarmsBCMS rawValue = m_serviceValue as CSectionContentAlarmsBCMS;
            // Both panels are reset before reading, so a failed first write leaves fresh alarm
            // objects rather than values from an earlier read.
            rawValue.PB1Alarm = new CBCMSAlarm();
            rawValue.PB2Alarm = new CBCMSAlarm();

            ProtocolCommand.ProtocolCommand protocolCommand = Protocol as ProtocolCommand.ProtocolCommand;
            if (protocolCommand != null)
            {
                // Builds the read request for panel 1, giving "m1 417 451"; the panel 2 request
                // below differs only in the digit.
                s_cmd = string.Format("{0}{1} {2} {3}","m","1", "417", "451");
                ret = protocolCommand.Write(s_dev_name, servicCfg,s_cmd);
                // Pauses 200 ms after each write so the reply can arrive before ReadOperation is
                // called.
                System.Threading.Thread.Sleep(200);

                // When the first write fails with a non-null result, that result is returned as it
                // is; only a null result becomes code -2.
                if (ret != null && ret.Success)
                {
                    commandResponse = protocolCommand.ReadOperation();
                    // PB1Alarm becomes null if this reply has no line starting with " 417".
                    rawValue.PB1Alarm = InterpretData(commandResponse);

                    System.Threading.Thread.Sleep(200);
                    s_cmd = string.Format("{0}{1} {2} {3}", "m", "2", "417", "451");
                    ret = protocolCommand.Write(s_dev_name, servicCfg, s_cmd);
                    System.Threading.Thread.Sleep(200);
                    commandResponse = string.Empty;
                    commandResponse = protocolCommand.ReadOperation();
                    rawValue.PB2Alarm= InterpretData(commandResponse);
                    // The panel count comes from the second reply: no " 417" line there means one
                    // panel. The second write's result is not checked; only its reply is parsed.
                    if (rawValue.PB2Alarm == null)
                        rawValue.PBCount = 1;
                    else
                        rawValue.PBCount = 2;

                    // With a single panel the null PB2Alarm is replaced by a new alarm, so the
                    // service value never carries a null second panel.
                    if (rawValue.PBCount == 1)
                        rawValue.PB2Alarm = new CBCMSAlarm();

                    // The result reports success only when the first write succeeds; otherwise the
                    // failed result is returned.
                    ret = new Protocol.CmdResultOK(s_dev_name,
                         servicCfg.ServiceName,
                         m_serviceValue);
                }
                else if (ret == null)
                    ret = new Protocol.CmdResult(s_dev_name,
                            servicCfg.ServiceName,
                            -2);
            }
            else
            {
                // Reached when Protocol is not a ProtocolCommand; it uses the same -2 code as a
                // null write result.
                ret = new Protocol.CmdResult(s_dev_name,
                        servicCfg.ServiceName,
                        -2);
            }

            return ret;
        }

        /// <summary>
        /// Parses one panel's reply into a CBCMSAlarm, or returns null when no line starts with "
        /// 417". The " 431", " 441" and " 451" lines are optional; when one is absent, its fields
        /// keep the values set by the CBCMSAlarm constructor.
        /// </summary>
        private CBCMSAlarm InterpretData(string responseValue)
        {
            CBCMSAlarm alarm = new CBCMSAlarm();

            var strLines = responseValue.Split('\n');

            // Blank entries from consecutive or trailing newlines are dropped before the search.
            string[] filteredArray = strLines.Where(p => p != string.Empty).ToArray();

            var value =  filteredArray.FirstOrDefault(p => p.StartsWith(" 417"));                    
            if(value!=null)
            {
                // Comma fields 0 to 3 hold the warning threshold, alarm threshold, warning delay
                // and alarm delay. Field 0 still begins with the " 417" code, which is harmless
                // because GetAlarmData reads only the text in parentheses.
                filteredArray = value.Split(',').ToArray();
                var tempalarm = filteredArray[0];
                alarm.WarningThreshold = GetAlarmData(tempalarm);

                tempalarm = filteredArray[1];
                alarm.AlarmThreshold = GetAlarmData(tempalarm);

                tempalarm = filteredArray[2];
                alarm.WarningDelayTime = GetAlarmData(tempalarm);

                tempalarm = filteredArray[3];
                alarm.AlarmDelayTime = GetAlarmData(tempalarm);
                
                var AC_voltage = strLines.FirstOrDefault(p => p.StartsWith(" 431"));
                if (AC_voltage!=null)
                {
                    filteredArray = AC_voltage.Split(',').ToArray();
                    var tempVar = filteredArray[2];
                    // Voltage values arrive in tenths: a raw 2305 becomes 230.5. WriteAlarmValues
                    // multiplies by 10 to send them back.
                    alarm.VoltageOverloadThreshold = GetAlarmData(tempVar)/10.0;

                    tempVar = filteredArray[3];
                    alarm.VoltageUnderloadThreshold = GetAlarmData(tempVar) / 10.0;
                }

                var AC_Load = strLines.FirstOrDefault(p => p.StartsWith(" 441"));
                if (AC_Load!=null)
                {
                    filteredArray = AC_Load.Split(',').ToArray();
                    var tempAC = filteredArray[1];
                    alarm.AltVoltageOverloadThreshold = GetAlarmData(tempAC) / 10.0;

                    tempAC = filteredArray[2];
                    alarm.AltVoltageUnderloadThreshold = GetAlarmData(tempAC) / 10.0;

                    // Field 9 of the " 441" line holds the current overload threshold, also in
                    // tenths.
                    tempAC = filteredArray[9];
                    alarm.CurrentOverloadThreshold = GetAlarmData(tempAC) / 10.0;
                }

                var AC_Load1 = strLines.FirstOrDefault(p => p.StartsWith(" 451"));
                if (AC_Load1 != null)
                {
                    filteredArray = AC_Load1.Split(',').ToArray();
                    // Only field 0 is used; as with the " 417" line, GetAlarmData ignores the
                    // leading code text.
                    var temp = filteredArray[0];
                    
                    alarm.CurrentUnderloadThreshold = GetAlarmData(temp) / 10.0;
                }
            }
            else
            {
                alarm = null;
            }

            return alarm;
        }

        /// <summary>
        /// Returns the integer between the first '(' and the first ')' of s, trimmed, so "Warn ( 25
        /// )" gives 25. It returns 0 when either bracket is missing or when the text is not an
        /// integer: "12.5" and "()" make Convert.ToInt32 throw, and the catch swallows it. It also
        /// returns 0 when ')' comes before '(', because Substring then throws.
        /// </summary>
        private static int GetAlarmData(string s)
        {
            int i_warningThreshold = 0;
            var indexStart = s.IndexOf('(');
            var indexEnd = s.IndexOf(')');

            try
            {
                if (indexStart != -1 && indexEnd != -1)
                {
                    var warn = s.Substring(indexStart + 1, (indexEnd - indexStart) - 1).Trim();
                    i_warningThreshold = Convert.ToInt32(warn);
                }
            }
            catch
            { }

            return i_warningThreshold;
        }

        /// <summary>
        /// Writes panel 1, then writes panel 2 only when PBCount is 2 and every panel 1 write
        /// succeeded. The protocol argument is not used, and service supplies only the service name
        /// of the error result.
        /// </summary>
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult ret = null;
            ProtocolCommand.ProtocolCommand protocolBCMS = Protocol as ProtocolCommand.ProtocolCommand;
            ProtocolCommand.ServiceCommandCfg servicCfg = Cfg as ProtocolCommand.ServiceCommandCfg;
            CSectionContentAlarmsBCMS rawValue = value as CSectionContentAlarmsBCMS;
            string alarms = string.Empty;
            if (rawValue != null)
            {
                ret = WriteAlarmValues(s_dev_name, protocolBCMS, servicCfg, rawValue.PB1Alarm, 1);

                if (rawValue.PBCount == 2 && ret!=null && ret.Success)
                {
                    ret = WriteAlarmValues(s_dev_name, protocolBCMS, servicCfg, rawValue.PB2Alarm, 2);
                }                
            }
            else
            {
                // A value of the wrong type yields error code -2 without any write.
                ret = new Protocol.CmdResult(s_dev_name,
                        service.ServiceName,
                        -2);
            }
            return ret;
        }

        /// <summary>
        /// The sequence stops at the first failed write, and that result is returned.
        /// </summary>
        private ICmdResult WriteAlarmValues(string s_dev_name, ProtocolCommand.ProtocolCommand protocolBCMS, ServiceCommandCfg servicCfg,CBCMSAlarm alarm,int panelNumber)
        {
            ICmdResult ret = null;

            // The alarm threshold is written before the warning threshold; each step runs only if
            // the previous one returned a successful result.
            ret =WriteCommand(s_dev_name,protocolBCMS,  servicCfg, "418 418", alarm.AlarmThreshold, panelNumber);

            if (ret != null && ret.Success) ret = WriteCommand(s_dev_name, protocolBCMS, servicCfg, "417 417", alarm.WarningThreshold, panelNumber);

            if (ret != null && ret.Success) ret = WriteCommand(s_dev_name, protocolBCMS, servicCfg, "419 419", alarm.WarningDelayTime, panelNumber);

            if (ret != null && ret.Success) ret = WriteCommand(s_dev_name, protocolBCMS, servicCfg, "420 420", alarm.AlarmDelayTime, panelNumber);

            // Scaled values are multiplied by 10 and cast to int, which truncates toward zero:
            // 230.57 becomes 2305.
            if (ret != null && ret.Success) ret = WriteCommand(s_dev_name, protocolBCMS, servicCfg, "433 433", (int)(alarm.VoltageOverloadThreshold*10), panelNumber);

            if (ret != null && ret.Success) ret = WriteCommand(s_dev_name, protocolBCMS, servicCfg, "434 434", (int)(alarm.VoltageUnderloadThreshold*10), panelNumber);

            if (ret != null && ret.Success) ret = WriteCommand(s_dev_name, protocolBCMS, servicCfg, "442 442", (int)(alarm.AltVoltageOverloadThreshold * 10), panelNumber);

            if (ret != null && ret.Success) ret = WriteCommand(s_dev_name, protocolBCMS, servicCfg, "443 443", (int)(alarm.AltVoltageUnderloadThreshold * 10), panelNumber);

            if (ret != null && ret.Success) ret = WriteCommand(s_dev_name, protocolBCMS, servicCfg, "450 450", (int)(alarm.CurrentOverloadThreshold * 10), panelNumber);

            if (ret != null && ret.Success) ret = WriteCommand(s_dev_name, protocolBCMS, servicCfg, "451 451", (int)(alarm.CurrentUnderloadThreshold * 10), panelNumber);
            return ret;
        }

        private ICmdResult WriteCommand(string s_dev_name, ProtocolCommand.ProtocolCommand protocolBCMS, ServiceCommandCfg servicCfg,string commandStr, int commandValue,int panelNumber)
        {
            ICmdResult ret = null;
            // The panel number follows m_Command with no space, then the repeated code and the
            // value, so an alarm threshold of 80 on panel 1 ends in "1 418 418 80".
            string s_cmd = string.Format("{0}{1} {2} {3}", m_Command, panelNumber.ToString(), commandStr, commandValue.ToString());
            // Waits 100 ms before each write, spacing the consecutive commands of the write
            // sequence.
            System.Threading.Thread.Sleep(100);
            ret = protocolBCMS.Write(s_dev_name, servicCfg, s_cmd);

            return ret;
        }
        #endregion
    }
}
