/*
 * Reads and writes the combination alarms of a Modbus device, each alarm held as a block of words
 * at m_Address plus a multiple of m_OccurencesOffset. ReadServiceForced decodes m_NumberofAlarms
 * blocks into CCombinationAlarmEE100 objects and places them in the shared m_serviceValue.
 * WriteServiceForced encodes the alarms of a given value back, unlocking before each block and
 * saving after it. Both directions use one layout: word 0 status, 1 criticality, 2 acknowledgement
 * method, 3 input, 4 output, 5 to 8 the two alarm types and indexes, 9 the AND/OR operation, and
 * 10 to 25 the name. The lists of choices come from the EE100 helpers and GetAlarmTypes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Rennetix.Device;
using Rennetix.Services;
using Rennetix.Protocol;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Device variant that keeps the base combination alarm service but swaps in the EE100 alarm
    /// object, the EE100 choice lists and its own block layout.
    /// </summary>
    public class DirisValueCombinationAlarmsConfigurationI35DC : DirisValueCombinationAlarmsConfigurationB30
    {
        public DirisValueCombinationAlarmsConfigurationI35DC(XElement xml_node_param)
            : base(xml_node_param)
        { }

        /// <summary>
        /// Called once per block read, so every alarm this class decodes is a
        /// CCombinationAlarmEE100.
        /// </summary>
        protected override CCombinationAlarmB30 GetCombinationAlarmInstance()
        {
            return new CCombinationAlarmEE100();
        }
        /// <summary>
        /// Ignores the configuration and protocol arguments and returns the EE100 input list.
        /// </summary>
        protected override IList<EnumValue> GetAvailableInputsForAcknowlegement(ServiceCfg Cfg, Rennetix.Protocol.Protocol protocol)
        {
            return GetAvailableInputsForAcknowlegementEE100();
        }

        /// <summary>
        /// Ignores the configuration and protocol arguments and returns the EE100 output list.
        /// </summary>
        protected override IList<EnumValue> GetAvailableOutputForReport(ServiceCfg Cfg, Rennetix.Protocol.Protocol protocol)
        {
            return GetAvailableOutputForReportEE100();
        }

        /// <summary>
        /// Setpoint and Status are always offered. Wiring is added only when
        /// m_ExtendedAlarmTypeJbusVersion is non-zero and the device version reaches it. Example:
        /// with the threshold at 2, a device at 1.5 gets two entries and a device at 2 gets three.
        /// </summary>
        protected override IList<EnumValue> GetAlarmTypes(double jbusVersion)
        {
            IList<EnumValue> alarmTypeList = new List<EnumValue>();
            alarmTypeList.Add(new EnumValue() { Value = (int)AlarmType.Setpoint, EnumStringId = AlarmTypeString + AlarmType.Setpoint.ToString() });
            alarmTypeList.Add(new EnumValue() { Value = (int)AlarmType.Status, EnumStringId = AlarmTypeString + AlarmType.Status.ToString() });
            if ((m_ExtendedAlarmTypeJbusVersion != 0) && (jbusVersion >= m_ExtendedAlarmTypeJbusVersion))
                alarmTypeList.Add(new EnumValue() { Value = (int)AlarmType.Wiring, EnumStringId = AlarmTypeString + AlarmType.Wiring.ToString() });
            return alarmTypeList;
        }

        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {            
            ICmdResult ret;
            ushort[] regs;
            bool read_error = false;
            Rennetix.ProtocolModBus.ProtocolModBus protocolModBus = Protocol as Rennetix.ProtocolModBus.ProtocolModBus;
            // Replaces the alarm list in the shared service value before reading, so a failed read
            // leaves only the alarms decoded before the failure.
            CSectionContentAlarmsB30 alarms = (CSectionContentAlarmsB30)m_serviceValue;
            alarms.Alarms = new List<CAlarmB30>();
            ushort occurenceAddress = m_Address;
            // The device version decides whether the Wiring alarm type is offered.
            double jBusVersion = DirisValueCommonUtilityFunctions.GetJBUSVesrionInRawValue(Cfg, Protocol);
            // Reads one block per alarm; the first failed read stops the loop and turns the whole
            // result into READ_KO.
            for (int i = 0; i < m_NumberofAlarms; i++)
            {
                // Each block must hold at least 26 words, since the name copy reads words 10 to
                // 25.
                regs = protocolModBus.ReadOperation(occurenceAddress, m_Length, null);
                if (regs != null)
                {
                    CCombinationAlarmB30 alarm = GetCombinationAlarmInstance();
                    // Records that the Name property depends on m_Name32ByteJBusVersion and marks
                    // it as supported.
                    UpdateAlarmName(alarm);
                    // Word 0 is inverted: 0 means YES and any other value means NO.
                    // WriteServiceForced mirrors this, writing YES as 0 and NO as 1.
                    alarm.Status = (regs[0] == 0) ? YesNoStatus.YES : YesNoStatus.NO;
                    alarm.Criticality = GetCriticality(regs[1]);
                    alarm.AcknowledgementMethod = GetAcknowledgementMethod(regs[2]);
                    alarm.InputAcknowledgement = GetInputForAcknowlegement(regs[3]);
                    alarm.OutputReport = GetOutputForReport(regs[4]);
                    alarm.Alarm1Type = GetAlarmType(regs[5]);
                    alarm.Alarm1Index = regs[6];
                    alarm.Alarm2Type = GetAlarmType(regs[7]);
                    alarm.Alarm2Index = regs[8];
                    // 0 gives AND; any other value gives OR.
                    alarm.Operation = (regs[9] == 0) ? EventCombinationMode.AND : EventCombinationMode.OR;
                    ushort[] alarmName = new ushort[16];
                    // The name occupies 16 words, 10 to 25, and is decoded with the reversed-word
                    // helper that WriteServiceForced mirrors.
                    Array.Copy(regs, 10, alarmName, 0, 16);
                    alarm.Name = DirisValueCommonUtilityFunctions.GetStringFromWordsReverseValue(alarmName);
                    alarm.NoOfDeviceInput = (int)m_NoOfDeviceInput;
                    alarm.NoOfDeviceOutput = (int)m_NoOfDeviceOutput;
                    alarm.AvailableAlarmTypes = GetAlarmTypes(jBusVersion);
                    alarms.Alarms.Add(alarm);
                }
                else
                {
                    read_error = true; break;
                }
                // Example: with m_Address 1000 and an offset of 40, alarm 0 is read at 1000, alarm
                // 1 at 1040 and alarm 2 at 1080.
                occurenceAddress += m_OccurencesOffset;
            }
            if (read_error == false)
            {
                ret = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
            }
            else
            {
                ret = new CmdResult(s_dev_name, Cfg.ServiceName, (int)eCmdRetCode.READ_KO, string.Format("Unable to read the data"));
            }            
            return ret;
        }

        /// <summary>
        /// Maps 0 to Setpoint, 1 to Logical and 2 to Status; any other word falls back to Setpoint.
        /// </summary>
        private AlarmType GetAlarmType(ushort value)
        {
            AlarmType alarmType = AlarmType.Setpoint;
            switch (value)
            {
                case 0: alarmType = AlarmType.Setpoint;
                    break;
                case 1: alarmType = AlarmType.Logical;
                    break;
                case 2: alarmType = AlarmType.Status;
                    break;
            }
            return alarmType;
        }

        /// <summary>
        /// Adds or replaces the Name entry, so a dictionary that already has one does not throw on
        /// Add.
        /// </summary>
        private void UpdateAlarmName(CAlarmB30 alarm)
        {
            bool isPropertySupported = true;
            if (alarm.PropertyDependencyDictionary.Keys.Contains("Name"))
            {
                alarm.PropertyDependencyDictionary["Name"] = new CPropertyDependencyItem()
                {
                    MinJbusVersion = m_Name32ByteJBusVersion,
                    IsSupportedInCurrentVersion = isPropertySupported
                };
            }
            else
            {
                alarm.PropertyDependencyDictionary.Add("Name", new CPropertyDependencyItem()
                {
                    MinJbusVersion = m_Name32ByteJBusVersion,
                    IsSupportedInCurrentVersion = isPropertySupported
                });
            }
        }

        /// <summary>
        /// Each alarm is unlocked, written and saved on its own. The returned result is the first
        /// failure, or that of the last alarm attempted when none failed.
        /// </summary>
        public override ICmdResult WriteServiceForced(string s_dev_name, Rennetix.Protocol.ServiceCfg service,
                                         CValue value, Rennetix.Protocol.Protocol protocol)
        {
            ICmdResult cmdResult = null;
            ICmdResult firstFailure = null;
            ushort[] regs;
            Rennetix.ProtocolModBus.ProtocolModBus protocolModBus = protocol as Rennetix.ProtocolModBus.ProtocolModBus;
            Rennetix.ProtocolModBus.ServiceModBusCfg serviceModbusCfg = service as Rennetix.ProtocolModBus.ServiceModBusCfg;
            CSectionContentAlarmsB30 alarms = value as CSectionContentAlarmsB30;

            if (alarms != null)
            {
                // One buffer is reused for every alarm. All 26 words are rewritten on each pass,
                // so nothing carries over from the previous alarm.
                regs = new ushort[26];
                int i = 0;
                IList<CAlarmB30> alarmList = alarms.Alarms;
                double jBusVersion = DirisValueCommonUtilityFunctions.GetJBUSVesrionInRawValue(Cfg, Protocol);
                foreach (CCombinationAlarmB30 alarm in alarmList)
                {
                    // Unlocks before each alarm. If unlocking fails, nothing is written for that
                    // alarm, the failure is kept and the loop goes on to the next alarm.
                    cmdResult = UnlockRegister(s_dev_name, service, value, protocol);
                    if (cmdResult != null && cmdResult.Success == true)
                    {
                        regs[0] = (ushort)((alarm.Status == YesNoStatus.YES) ? 0 : 1);
                        regs[1] = SetCriticality(alarm.Criticality);
                        regs[2] = SetAcknowledgementMethod(alarm.AcknowledgementMethod);
                        regs[3] = SetInputForAcknowlegement(alarm.InputAcknowledgement);
                        regs[4] = SetOutputForReport(alarm.OutputReport);
                        regs[5] = SetAlarmType(alarm.Alarm1Type);
                        regs[6] = (ushort)alarm.Alarm1Index;
                        regs[7] = SetAlarmType(alarm.Alarm2Type);
                        regs[8] = (ushort)alarm.Alarm2Index;
                        regs[9] = (ushort)((alarm.Operation == EventCombinationMode.AND) ? 0 : 1);
                        ushort[] alarmName = DirisValueCommonUtilityFunctions.GetWordsReverseValueFromString(alarm.Name, 16);
                        for (int j = 10, k = 0; j < 26; j++, k++)
                        	regs[j] = alarmName[k];
                   
                        // Block i goes to m_Address + i * m_OccurencesOffset, the same addressing
                        // the read uses. For example, i = 2 with an offset of 40 writes at
                        // m_Address + 80.
                        cmdResult = protocolModBus.Write(s_dev_name, serviceModbusCfg, (ushort)(m_Address + (i * m_OccurencesOffset)), regs);
                        if (cmdResult != null && cmdResult.Success == true)
                            cmdResult = SaveRegister(s_dev_name, service, value, protocol);
                    }
                    // Only the first failure is kept, so later successes don't hide it.
                    if (firstFailure == null && cmdResult != null && cmdResult.Success != true)
                        firstFailure = cmdResult;
                    // Stops after m_NumberofAlarms alarms even if the list holds more; a shorter
                    // list writes fewer blocks.
                    if (++i == m_NumberofAlarms)
                        break;
                }
            }
            else
            {
                // When the value is not an alarm section, reports WRITE_OTHER_NOK without touching
                // the device.
                cmdResult = new CmdResult(s_dev_name, serviceModbusCfg.ServiceName, (int)eCmdRetCode.WRITE_OTHER_NOK);
            }
            // Returns null when the alarm list is empty, since no step runs.
            return firstFailure ?? cmdResult;
        }
	}
}
