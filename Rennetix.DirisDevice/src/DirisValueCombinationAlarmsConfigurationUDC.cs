namespace Rennetix.DirisDevice {
    using Rennetix.ProtocolModBus;
    using Rennetix.Protocol;
    using Rennetix.Services;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Linq;
    using System;
    /// <summary>
    /// >U32DC dirisservices CombinationAlarms services configuration
    /// </summary>
    public class DirisValueCombinationAlarmsConfigurationUDC : DirisValueCombinationAlarmsConfigurationB30
    {
        /// <summary>
        /// >U32DC Constructor
        /// </summary>
        /// <param name="xml_node_param">>XMl Element for this service configuration.</param>
        public DirisValueCombinationAlarmsConfigurationUDC(XElement xml_node_param)
            : base(xml_node_param)
        {
        }

        /// <summary>
        /// >Overrides Creates and return the Combination alarm instance as per the model.
        /// </summary>
        /// <returns></returns>
        protected override CCombinationAlarmB30 GetCombinationAlarmInstance()
        {
            // Supplies the DC alarm model; the base class works through CCombinationAlarmB30, so
            // this override decides which concrete type every alarm read by ReadServiceForced
            // becomes.
            return new CCombinationAlarmDC();
        }

        /// <summary>
        /// >Overrides Gets the Active input label Information.
        /// </summary>
        /// <param name="Cfg">>Service Configuration Information.</param>
        /// <param name="protocol">>Protocol Object.</param>
        /// <returns></returns>
        protected override IList<EnumValue> GetAvailableInputsForAcknowlegement(ServiceCfg Cfg, Protocol protocol)
        {
            // Ignores the configuration and the protocol: the list of acknowledgement inputs comes
            // from the fixed EE100 set, not from the device.
            return GetAvailableInputsForAcknowlegementEE100();
        }

        /// <summary>
        /// >Overrides Gets the Active output label information.
        /// </summary>
        /// <param name="Cfg">>Service Configuration Information.</param>
        /// <param name="protocol">>Protocol Object.</param>
        /// <returns></returns>
        protected override IList<EnumValue> GetAvailableOutputForReport(ServiceCfg Cfg, Protocol protocol)
        {
            // Same as the inputs: the report outputs come from the fixed EE100 set, whatever the
            // device or configuration.
            return GetAvailableOutputForReportEE100();
        }

        /// <summary>
        /// >Overrides  Return the alarm types available based on the jbus version.
        /// </summary>
        /// <param name="jbusVersion"></param>
        /// <returns></returns>
        protected override IList<EnumValue> GetAlarmTypes(double jbusVersion)
        {

            // Values 0 and 2 are always offered; value 1 (TRMS) is decoded by GetAlarmType on read
            // but never offered here.
            IList<EnumValue> listAlarmTypes = new List<EnumValue>()
            {
                new EnumValue(){Value = 0, EnumStringId = AlarmTypeString+AlarmType.Unused.ToString()},
                new EnumValue(){Value = 2, EnumStringId = AlarmTypeString+AlarmType.Outer.ToString()}
            };

            // A configured version of 0 turns the extended type off, so value 4 is only offered
            // when a threshold is set and the device meets it.
            if (m_ExtendedAlarmTypeJbusVersion != 0 && jbusVersion >= m_ExtendedAlarmTypeJbusVersion)
            {
                // GetAlarmType decodes 4 back to ExtendedFundamental on read.
                listAlarmTypes.Add(new EnumValue() { Value = 4, EnumStringId = AlarmTypeString + AlarmType.ExtendedFundamental.ToString() });
            }

            return listAlarmTypes;
        }

        /// <summary>
        /// Reads the service from the device
        /// </summary>
        /// <param name="s_dev_name">>String containing the device name</param>
        /// <param name="param">>Parameter: Not Used here</param>
        /// <returns></returns>
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult serviceCmdResult;
            bool ok = false;
            // The cast gives null for a non-Modbus protocol, and the ReadOperation call would then
            // throw; this service expects Modbus only.
            var protocol = Protocol as ProtocolModBus;
            var contentAlarms = m_serviceValue as CSectionContentAlarmsB30;
   
            // Starts a fresh list on each forced read, so alarms from an earlier read never stay
            // alongside the new ones.
            contentAlarms.Alarms = new List<CAlarmB30>();

            // The device version decides whether the extended type is offered.
            double jbusVersion = DirisValueCommonUtilityFunctions.GetJBUSVesrionInRawValue(Cfg, Protocol);

            ushort startAddress = m_Address;

            // Each alarm is one block of m_Length registers; blocks lie m_OccurencesOffset apart,
            // so alarm i starts at m_Address + i * m_OccurencesOffset.
            for (int i = 0; i < m_NumberofAlarms; i++)
            {
                // The indexes below reach regs[25], so m_Length must be at least 26 or the copy
                // and reads will throw.
                ushort[] regs = protocol.ReadOperation(startAddress, m_Length);

                if (regs != null)
                {
                    CCombinationAlarmB30 alarm = GetCombinationAlarmInstance();

                    // Marks Name as supported from m_Name32ByteJBusVersion before any field is
                    // filled in.
                    UpdateAlarmName(alarm);

                    // The device stores status inverted: 0 means active (Yes) and any other value
                    // means No; the write side keeps the same mapping.
                    alarm.Status = regs[0] == 0 ? YesNoStatus.Yes : YesNoStatus.No;
                    alarm.Criticality = GetCriticality(regs[1]);
                    alarm.AcknowledgementMethod = GetAcknowledgementMethod(regs[2]);
                    alarm.InputAcknowledgement = GetInputForAcknowlegement(regs[3]);
                    alarm.OutputReport = GetOutputForReport(regs[4]);
                    alarm.Alarm1Type = GetAlarmType(regs[5]);
                    alarm.Alarm1Index = regs[6];
                    alarm.Alarm2Type = GetAlarmType(regs[7]);
                    alarm.Alarm2Index = regs[8];
                    // Only 0 means Or; every other value, not just 1, reads back as And.
                    alarm.Operation = regs[9] == 0 ? EventCombinationMode.Or : EventCombinationMode.And;

                    var reverseWord = new ushort[16];
                    // Registers 10 to 25 hold the name as 16 words, so the name takes up to 32
                    // bytes.
                    Array.Copy(regs, 10, reverseWord, 0, 16);
                    alarm.Name = DirisValueCommonUtilityFunctions.GetStringFromWordsReverseValue(reverseWord);

                    alarm.NoOfDeviceInput = m_NoOfDeviceInput;
                    alarm.NoOfDeviceOutput = m_NoOfDeviceOutput;

                    alarm.AvailableAlarmTypes = GetAlarmTypes(jbusVersion);

                    contentAlarms.Alarms.Add(alarm);
                }
                else
                {
                    // The flag here marks a failure, not success: a null block stops the loop, and
                    // the alarms already added stay in the list.
                    ok = true;
                    break;
                }

                startAddress += m_OccurencesOffset;
            }
            // A read that stops early gives error -4 even though some alarms may already have been
            // read.
            if (!ok)
            {
                serviceCmdResult = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
            }
            else
            {
                serviceCmdResult = new CmdResult(s_dev_name, Cfg.ServiceName, -4,
                                                 string.Format("Unable to read the data"));
            }
            return serviceCmdResult;
        }

        /// <summary>
        /// Convert value to alarm type.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private AlarmType GetAlarmType(ushort value)
        {
            // Unknown codes fall back to Unused, so a failed match never throws.
            AlarmType result = AlarmType.Unused;

            switch (value)
            {
                case 0:
                    result = AlarmType.Unused;
                    break;
                case 1:
                    result = AlarmType.TRMS;
                    break;
                case 2:
                    result = AlarmType.Outer;
                    break;
                case 4:
                    result = AlarmType.ExtendedFundamental;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Sets the Name32Byte property Support with J-Bus.
        /// </summary>
        /// <param name="alarm"></param>
        private void UpdateAlarmName(CAlarmB30 alarm)
        {
            // Always true: Name is flagged as supported whatever the device version.
            bool isSupported = true;
            if (alarm.PropertyDependencyDictionary.Keys.Contains("Name"))
            {
                // The key is replaced if present and added if not, so repeated reads never throw
                // on a duplicate key.
                alarm.PropertyDependencyDictionary["Name"] =
                    new CPropertyDependencyItem() { MinJbusVersion = m_Name32ByteJBusVersion, IsSupportedInCurrentVersion = isSupported };
            }
            else
            {
                alarm.PropertyDependencyDictionary.Add("Name"
                                                        , new CPropertyDependencyItem()
                                                        {
                                                            MinJbusVersion = m_Name32ByteJBusVersion,
                                                            IsSupportedInCurrentVersion = isSupported
                                                        });
            }
        }


        /// <summary>
        /// Writes the value to the device
        /// </summary>
        /// <param name="s_dev_name">>String containing the device name</param>
        /// <param name="service">>Configuration information for the service</param>
        /// <param name="value">>Value of the service to be written</param>
        /// <param name="protocol">>Protocol to be used to write</param>
        /// <returns></returns>
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol protocol)
        {
            ICmdResult cmdResult = null;
            var protocolModbus = protocol as ProtocolModBus;
            var serviceModbusConfig = service as ServiceModBusCfg;
            var contentAlarms = value as CSectionContentAlarmsB30;
            if (contentAlarms != null)
            {
                //Read jbus version
                var jbusVersion = DirisValueCommonUtilityFunctions.GetJBUSVesrionInRawValue(Cfg, Protocol);

                // One buffer is reused for every alarm; all 26 slots are overwritten on each pass,
                // so nothing carries over from the previous alarm.
                ushort[] regs = new ushort[26];
                int alarmLoop = 0;
                ICmdResult firstFailure = null;
                foreach (CCombinationAlarmB30 alarm in contentAlarms.Alarms)
                {
                    //Unlock the register
                    cmdResult = UnlockRegister(s_dev_name, service, value, protocol);
                    if (cmdResult != null && cmdResult.Success)
                    {
                        // Inverse of the read mapping: Yes is stored as 0.
                        regs[0] = (ushort)((alarm.Status == YesNoStatus.Yes ? 0 : 1));//Wow! inverted logic for status
                        regs[1] = SetCriticality(alarm.Criticality);
                        regs[2] = SetAcknowledgementMethod(alarm.AcknowledgementMethod);
                        regs[3] = SetInputForAcknowlegement(alarm.InputAcknowledgement);
                        regs[4] = SetOutputForReport(alarm.OutputReport);
                        regs[5] = SetAlarmType(alarm.Alarm1Type);
                        regs[6] = (ushort)(alarm.Alarm1Index);
                        regs[7] = SetAlarmType(alarm.Alarm2Type);
                        regs[8] = (ushort)(alarm.Alarm2Index);
                        regs[9] = (ushort)(alarm.Operation == EventCombinationMode.Or ? 0 : 1);

                        // Asks for exactly 16 words, because the loop below copies index 0 to 15
                        // into regs[10] to regs[25].
                        var reverseWordName = DirisValueCommonUtilityFunctions.GetWordsReverseValueFromString(alarm.Name, 16);


                        var wordsLoop = 0;
                        for (int i = 10; i < 26; i++, wordsLoop++)
                        {
                            regs[i] = reverseWordName[wordsLoop];
                        }

                        //Write the combination alarm registers.
                        cmdResult = protocolModbus.Write(s_dev_name, serviceModbusConfig, (ushort)(m_Address + alarmLoop * m_OccurencesOffset), regs);

                        if (cmdResult != null && cmdResult.Success)
                            cmdResult = SaveRegister(s_dev_name, service, value, protocol);
                    }

                    if (firstFailure == null && cmdResult != null && !cmdResult.Success)
                        firstFailure = cmdResult;

                    // The counter goes up even for skipped alarms, so each alarm keeps its own
                    // address slot.
                    alarmLoop++;
                    // Alarms past m_NumberofAlarms are ignored, because the device has no
                    // registers for them.
                    if (alarmLoop == m_NumberofAlarms)
                        break;
                }
                if (firstFailure != null)
                    cmdResult = firstFailure;
            }
            else
            {
                // Error -2 means the value was not combination alarm content.
                cmdResult = new CmdResult(s_dev_name, serviceModbusConfig.ServiceName, -2);
            }
            return cmdResult;
        }

        /// <summary>
        /// Write the combination name in the device.
        /// </summary>
        /// <param name="s_dev_name"></param>
        /// <param name="alarmName"></param>
        /// <param name="address"></param>
        /// <param name="jbusVersion"></param>
        /// <param name="protocolModBus"></param>
        /// <param name="serviceModbusConfig"></param>
        /// <returns></returns>
        private ICmdResult WriteCombinationAlarmName(string s_dev_name, string alarmName, ushort address, double jbusVersion, ProtocolModBus protocolModBus, ServiceModBusCfg serviceModbusConfig)
        {
            ICmdResult cmdResult = null;
            // A threshold of 0 means the device has no separate 32-byte name; the name write is
            // then skipped and reported as OK.
            if (jbusVersion >= m_Name32ByteJBusVersion && m_Name32ByteJBusVersion != 0)
            {
                // This array is replaced on the next line; only the helper's result is written.
                var characterArray = new ushort[m_LengthName32Byte];
                characterArray = DirisValueCommonUtilityFunctions.GetWordsReverseValueFromString(alarmName, m_LengthName32Byte);
                //Write the alarm name register
                cmdResult = protocolModBus.Write(s_dev_name, serviceModbusConfig, address, characterArray);
            }
            else
            {
                cmdResult = new CmdResultOK(s_dev_name, serviceModbusConfig.ServiceName);
            }
            return cmdResult;
        }
    }
}
