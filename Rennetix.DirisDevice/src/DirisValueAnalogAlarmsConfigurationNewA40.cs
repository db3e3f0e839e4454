/*
 * Reads and writes a device's analog alarm configuration over Modbus, using words 0 to 32 of one
 * register block per alarm, with blocks starting at m_Address and spaced m_OccurencesOffset
 * registers apart. ReadServiceForced decodes each block into a CAnalogAlarmB30 and collects them
 * in the CSectionContentAlarmsB30 held in m_serviceValue. WriteServiceForced encodes a given
 * section's alarms back into the same layout and wraps each write in UnlockRegister and
 * SaveRegister. A multi-instance service is stored on the device as a service id plus an instance
 * word, and the two lookup collections built in the constructor turn that pair into a suffixed
 * name such as "ITotalMeter2" and back. Subclasses change the alarm type, the service list and the
 * input and output choices through the virtual getters.
 */
using Rennetix.DCSDataAccessLayer;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    public class DirisValueAnalogAlarmsConfigurationNewA40 : DirisValueAlarmsConfigurationB30
    {
        protected const string XML_ATTR_OCCURENCESOFFSET = "OccurencesOffset";
        /// <summary>
        /// Register distance from one alarm's block to the next. It is read from the
        /// OccurencesOffset attribute and stays 0 when the attribute is missing or does not parse,
        /// in which case every alarm is read from and written to m_Address.
        /// </summary>
        protected UInt16 m_OccurencesOffset;

        // For OptionalModule Services
        /// <summary>
        /// storing the services which have multi instance.
        /// </summary>
        private List<string> optionModuleServices;

        /// <summary>
        /// A dictonary <serviceFullName, OptionModuleServiceItem>
        /// </summary>
        protected Dictionary<string, OptionModuleServiceItem> optionModuleDictionary;

        /// <summary>
        /// The base constructor runs first. The protocol and service value containers are then
        /// replaced with these types so that ReadServiceForced can cast m_serviceValue to
        /// CSectionContentAlarmsB30.
        /// </summary>
        public DirisValueAnalogAlarmsConfigurationNewA40(XElement xml_node_param)
            : base(xml_node_param)
        {
            if (xml_node_param != null)
            {
                XAttribute xml_attr;

                xml_attr = xml_node_param.Attribute(XML_ATTR_OCCURENCESOFFSET);
                if (xml_attr != null)
                {
                    UInt16.TryParse(xml_attr.Value, out m_OccurencesOffset);
                }
            }

            m_protoValue = new ModBusValueList();
            m_serviceValue = new CSectionContentAlarmsB30();

            // Base names whose alarms get a 1-based instance suffix on read. IStatusTripCount is
            // not in this list, so on read it keeps its plain name.
            optionModuleServices = new List<string>();
            optionModuleServices.Add("IPartialMeter");
            optionModuleServices.Add("ITotalMeter");

            // Maps each name the read side produces back to the base service name and the 0-based
            // instance word written at index 7. For example, "IPartialMeter3" gives service
            // "IPartialMeter" and instance 2, and "IStatusTripCount" gives itself with instance 0.
            optionModuleDictionary = new Dictionary<string,OptionModuleServiceItem>();
            optionModuleDictionary.Add("IPartialMeter1", new OptionModuleServiceItem("IPartialMeter", 0));
            optionModuleDictionary.Add("IPartialMeter2", new OptionModuleServiceItem("IPartialMeter", 1));
            optionModuleDictionary.Add("IPartialMeter3", new OptionModuleServiceItem("IPartialMeter", 2));
            optionModuleDictionary.Add("IPartialMeter4", new OptionModuleServiceItem("IPartialMeter", 3));


            optionModuleDictionary.Add("ITotalMeter1", new OptionModuleServiceItem("ITotalMeter", 0));
            optionModuleDictionary.Add("ITotalMeter2", new OptionModuleServiceItem("ITotalMeter", 1));
            optionModuleDictionary.Add("ITotalMeter3", new OptionModuleServiceItem("ITotalMeter", 2));
            optionModuleDictionary.Add("ITotalMeter4", new OptionModuleServiceItem("ITotalMeter", 3));
            optionModuleDictionary.Add("IStatusTripCount", new OptionModuleServiceItem("IStatusTripCount", 0));
        }


        protected override void UpdateServiceValue(object cacheParam = null)
        {

        }

        /// <summary>
        /// Rebuilds the alarm list from scratch on each call and reads up to m_NumberofAlarms
        /// blocks. The first failed read stops the loop and yields UNABLE_READ_DEVICE, and the
        /// alarms decoded before it stay in the section's list.
        /// </summary>
        override public ICmdResult ReadServiceForced(string s_dev_name, object param)
        {

            ICmdResult result;
            ushort[] wordArray;
            bool breakOut = false;
            ProtocolModBus.ProtocolModBus protocolModBus = Protocol as ProtocolModBus.ProtocolModBus;
            CSectionContentAlarmsB30 sectionContentAlarms = m_serviceValue as CSectionContentAlarmsB30;
            // Never changed, so every alarm read here gets a JbusVersion of 0.
            double jbusVersion = 0;
            sectionContentAlarms.Alarms = new List<CAlarmB30>();
            // Local copy that advances by m_OccurencesOffset after each block. With m_Address
            // 0x1000 and an offset of 0x40, the third alarm is read at 0x1080; the 16-bit addition
            // wraps past 0xFFFF.
            UInt16 Address = m_Address; // As the base Service's Address is Private
            for (int index = 0; index < m_NumberofAlarms;index++)
            {
                wordArray = protocolModBus.ReadOperation(Address, m_Length);
                if (wordArray != null)
                {
                    // for getting service list
                    List<string> optionModuleInfo = GetServicesList();

                    CAnalogAlarmB30 analogAlarmCfg = GetAnalogAlarmInstance();
                    UpdateAlarmName(analogAlarmCfg);
                    analogAlarmCfg.JbusVersion = jbusVersion;
                    // The device stores 0 for an enabled alarm (YES), and any other value reads as
                    // NO.
                    analogAlarmCfg.Status = wordArray[0] == 0 ? YesNoStatus.YES : YesNoStatus.NO;
                    analogAlarmCfg.Criticality = GetCriticality(wordArray[1]);
                    analogAlarmCfg.AcknowledgementMethod = GetAcknowledgementMethod(wordArray[2]);
                    analogAlarmCfg.InputAcknowledgement = GetInputForAcknowlegement(wordArray[3]);
                    analogAlarmCfg.OutputReport = GetOutputForReport(wordArray[4]);
                    // Reading serivceId
                    int serviceId = new TwoWordsModBusValue(wordArray[5], wordArray[6]).IntValue;
                    // Words 5 and 6 hold the service id as one two-word value, which the shared
                    // ServiceIdDictionary turns into a service name.
                    string serviceName = ServiceIdDictionary.GetInstance().GetNameFromId(serviceId);
                   
                    // do service exist in optionModule services
                    if (optionModuleServices.Contains(serviceName))
                        analogAlarmCfg.ServiceID = string.Format("{0}{1}", serviceName, wordArray[7] + 1);
                    else
                        analogAlarmCfg.ServiceID = serviceName;
                    analogAlarmCfg.OptionModuleServices = optionModuleInfo;
                    analogAlarmCfg.InstanceIndex = wordArray[7];
                    analogAlarmCfg.InstanceType = wordArray[8];
                    analogAlarmCfg.VariableDataAccess = GetVariableDataAccess(wordArray[9]);
                    analogAlarmCfg.HighThreshold = new TwoWordsModBusValue(wordArray[10], wordArray[11]).IntValue;
                    analogAlarmCfg.LowThreshold = new TwoWordsModBusValue(wordArray[12], wordArray[13]).IntValue;
                    // Hysteresis is stored in tenths, so a raw 25 reads as 2.5.
                    analogAlarmCfg.Hysteresis = wordArray[14] / 10.0;
                    analogAlarmCfg.StartupDelay = wordArray[15];
                    analogAlarmCfg.DropoutDelay = wordArray[16];
                    // Words 17 to 32 hold the alarm name as 16 words, decoded with the
                    // reverse-word helper whose counterpart WriteServiceForced uses.
                    ushort[] alarmName = new ushort[16];
                    Array.Copy(wordArray, 17, alarmName, 0, 16);
                    analogAlarmCfg.Name = DirisValueCommonUtilityFunctions.GetStringFromWordsReverseValue(alarmName);
                    
                    analogAlarmCfg.AvailableInputList = GetAvailableInputs();
                    analogAlarmCfg.AvailableOutputList = GetAvailableOutput();
                    analogAlarmCfg.NoOfDeviceInput = (int)m_NoOfDeviceInput;
                    analogAlarmCfg.NoOfDeviceOutput = (int)m_NoOfDeviceOutput;
                    sectionContentAlarms.Alarms.Add(analogAlarmCfg);

                }
                else
                {
                    breakOut = true;
                    break;
                }
                Address += m_OccurencesOffset;
            }

            if (!breakOut)
            {
                result = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
            }
            else
            {
                result = new CmdResult(s_dev_name, Cfg.ServiceName, CmdResult.ECmdError.UNABLE_READ_DEVICE, string.Format("Unable to read the data"));
            }
            return result;

        }

        // to get standard services basically used for derving from this class
        protected virtual List<string> GetServicesList()
        {
            // Builds a new list on every call, so each alarm read gets its own copy. Subclasses
            // override this to offer a different set of suffixed option-module names.
            List<string> optionModuleInfo = new List<string>();
            optionModuleInfo.Add("IPartialMeter1");
            optionModuleInfo.Add("IPartialMeter2");
            optionModuleInfo.Add("IPartialMeter3");
            optionModuleInfo.Add("IPartialMeter4");
            optionModuleInfo.Add("ITotalMeter1");
            optionModuleInfo.Add("ITotalMeter2");
            optionModuleInfo.Add("ITotalMeter3");
            optionModuleInfo.Add("ITotalMeter4");
            optionModuleInfo.Add("IStatusTripCount");

            return optionModuleInfo;
        }

        /// <summary>
        /// Factory hook that lets subclasses create a derived alarm type while reusing the decoding
        /// in ReadServiceForced.
        /// </summary>
        protected virtual CAnalogAlarmB30 GetAnalogAlarmInstance()
        {
            return new CAnalogAlarmB30();
        }

        /// <summary>
        /// Maps the raw comparison word 0, 1 or 2 to GEQ, LEQ or EQU. Any other value falls back to
        /// GEQ, the default set before the switch.
        /// </summary>
        private VariableDataAccess GetVariableDataAccess(UInt16 value)
        {
            VariableDataAccess result = VariableDataAccess.GEQ;
            switch (value)
            {
                case 0x0:
                    result = VariableDataAccess.GEQ;
                    break;
                case 0x001:
                    result = VariableDataAccess.LEQ;
                    break;
                case 0x002:
                    result = VariableDataAccess.EQU;
                    break;
            }

            return result;
        }

        /// <summary>
        /// For each alarm: unlock, write the 33-word block at m_Address plus counter times
        /// m_OccurencesOffset, then save. The result returned is the first failed one, or else the
        /// one from the last alarm handled. With an empty list, it is null.
        /// </summary>
        override public ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            // result ends up as the last handled alarm's outcome, and failedResult overrides it
            // when any alarm failed.
            ICmdResult result = null;
            ICmdResult failedResult = null;
            ushort[] valuesToWrite;

            ProtocolModBus.ProtocolModBus protocolModBus = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg modbusService = service as ServiceModBusCfg;
            CSectionContentAlarmsB30 alarmsSection = value as CSectionContentAlarmsB30;
            if (alarmsSection != null)
            {
                // One buffer is reused for all alarms. If an alarm has an empty ServiceID, words 5
                // to 7 are written as zeros.
                valuesToWrite = new ushort[33];

                int counter = 0;
                foreach (CAnalogAlarmB30 analogAlarm in alarmsSection.Alarms)
                {
                    // Unlock is repeated before every alarm. If it fails or returns null, the
                    // alarm is not written; only a non-null failing result is kept as
                    // failedResult.
                    result = UnlockRegister(s_dev_name, service, value, protocol);
                    if (result != null && result.Success)
                    {
                        // Inverse of the read mapping: YES is written as 0 and anything else as 1.
                        valuesToWrite[0] = (UInt16)(analogAlarm.Status == YesNoStatus.YES ? 0x0 : 0x0001);
                        valuesToWrite[1] = SetCriticality(analogAlarm.Criticality);
                        valuesToWrite[2] = SetAcknowledgementMethod(analogAlarm.AcknowledgementMethod);
                        valuesToWrite[3] = SetInputForAcknowlegement(analogAlarm.InputAcknowledgement);
                        valuesToWrite[4] = SetOutputForReport(analogAlarm.OutputReport);
                        if (!String.IsNullOrEmpty(analogAlarm.ServiceID))
                        {
                            int serviceId = 0;
                            // Suffixed names are split back into the base service id and the
                            // stored instance word. Any other name is looked up directly and keeps
                            // the alarm's own InstanceIndex.
                            if (optionModuleDictionary.Keys.Contains(analogAlarm.ServiceID))
                            {
                                OptionModuleServiceItem optionModule = optionModuleDictionary[analogAlarm.ServiceID];

                                // Fetching the service Id again service to be written on serial device also
                                serviceId = ServiceIdDictionary.GetInstance().GetIdFromName(optionModule.ServiceName);

                                //assigning actual module index to the selected optional module service
                                valuesToWrite[7] = optionModule.InstanceIndex;
                            }
                            else
                            {
                                // Fetching the service Id again service to be written on serial device also
                                serviceId = ServiceIdDictionary.GetInstance().GetIdFromName(analogAlarm.ServiceID);
                                
                                //taking default instance for the alarms
                                valuesToWrite[7] = (UInt16)analogAlarm.InstanceIndex;
                            
                            }
                            // The service id is split into the two words stored at positions 5 and
                            // 6.
                            ushort[] wordArray = DirisValueCommonUtilityFunctions.GetWordsFromTwoWordsValue(serviceId);
                            valuesToWrite[5] = wordArray[0];
                            valuesToWrite[6] = wordArray[1];
                        }
                        else
                        {
                            valuesToWrite[5] = 0;
                            valuesToWrite[6] = 0;
                            valuesToWrite[7] = 0;
                        }
                        valuesToWrite[8] = (UInt16)analogAlarm.InstanceType;
                        valuesToWrite[9] = SetVariableDataAccess(analogAlarm.VariableDataAccess);

                        // Thresholds are cast to int and split into two words each, at positions
                        // 10 to 13, which the read side recombines with TwoWordsModBusValue.
                        ushort[] wordArray1 = DirisValueCommonUtilityFunctions.GetWordsFromTwoWordsValue((int)analogAlarm.HighThreshold);
                        valuesToWrite[10] = wordArray1[0];
                        valuesToWrite[11] = wordArray1[1];

                        wordArray1 = DirisValueCommonUtilityFunctions.GetWordsFromTwoWordsValue((int)analogAlarm.LowThreshold);
                        valuesToWrite[12] = wordArray1[0];
                        valuesToWrite[13] = wordArray1[1];
                        // Scales hysteresis back to tenths; the cast drops any fraction left after
                        // scaling, so 2.5 is written as 25.
                        valuesToWrite[14] = (UInt16)(analogAlarm.Hysteresis * 10);
                        valuesToWrite[15] = (UInt16)(analogAlarm.StartupDelay);
                        valuesToWrite[16] = (UInt16)(analogAlarm.DropoutDelay);
                        // The name is turned into 16 words for positions 17 to 32, the layout
                        // ReadServiceForced decodes.
                        ushort[] wordArray2 = DirisValueCommonUtilityFunctions.GetWordsReverseValueFromString(analogAlarm.Name, 16);
                        valuesToWrite[17] = wordArray2[0];
                        valuesToWrite[18] = wordArray2[1];
                        valuesToWrite[19] = wordArray2[2];
                        valuesToWrite[20] = wordArray2[3];
                        valuesToWrite[21] = wordArray2[4];
                        valuesToWrite[22] = wordArray2[5];
                        valuesToWrite[23] = wordArray2[6];
                        valuesToWrite[24] = wordArray2[7];
                        valuesToWrite[25] = wordArray2[8];
                        valuesToWrite[26] = wordArray2[9];
                        valuesToWrite[27] = wordArray2[10];
                        valuesToWrite[28] = wordArray2[11];
                        valuesToWrite[29] = wordArray2[12];
                        valuesToWrite[30] = wordArray2[13];
                        valuesToWrite[31] = wordArray2[14];
                        valuesToWrite[32] = wordArray2[15];
                        // The block address is m_Address plus counter times m_OccurencesOffset,
                        // cut to 16 bits. With an offset of 0x40, the alarm at counter 2 goes to
                        // m_Address + 0x80.
                        result = protocolModBus.Write(s_dev_name, modbusService, (UInt16)(m_Address + (counter * m_OccurencesOffset)), valuesToWrite);
                        if (result != null && result.Success)
                        {
                            // The save runs only after a successful write, and its result becomes
                            // this alarm's outcome.
                            result = SaveRegister(s_dev_name, service, value, protocol);
                        }
                    }
                    if (failedResult == null && result != null && !result.Success)
                    {
                        failedResult = result;
                    }
                    // Alarms beyond m_NumberofAlarms in the section are not written. The count is
                    // checked only after incrementing, so with m_NumberofAlarms at 0 every alarm
                    // in the list is written.
                    if ((++counter) == m_NumberofAlarms)
                    {
                        break;
                    }
                }
                if (failedResult != null)
                {
                    result = failedResult;
                }
            }
            else
            {
                // A value of any other type is rejected before the device is contacted.
                result = new CmdResult(s_dev_name, service.ServiceName, CmdResult.ECmdError.INVALID_PARAMETER);
            }

            return result;
        }

        private UInt16 SetVariableDataAccess(VariableDataAccess data)
        {

            // Inverse of GetVariableDataAccess: GEQ, LEQ and EQU become 0, 1 and 2, and any other
            // enum value is written as 0.
            UInt16 result = 0;
            switch (data)
            {
                case VariableDataAccess.GEQ:
                    result = 0x0;
                    break;
                case VariableDataAccess.LEQ:
                    result = 0x1;
                    break;
                case VariableDataAccess.EQU:
                    result = 0x2;
                    break;
            }

            return result;

        }

        //For Digital Alarm override for all models
        protected virtual IList<EnumValue> GetAvailableInputs() 
        {
            // Default input choices: ALL plus I1 to I3, each with a string id made of
            // m_InputEnumToStringIdPrefix and the enum name. Models with other inputs override
            // this.
            List<EnumValue> result = new List<EnumValue>();
            result.Add(new EnumValue { Value = (int)Inputs.ALL, EnumStringId = m_InputEnumToStringIdPrefix + Inputs.ALL.ToString() });
            result.Add(new EnumValue { Value = (int)Inputs.I1, EnumStringId = m_InputEnumToStringIdPrefix + Inputs.I1.ToString() });
            result.Add(new EnumValue { Value = (int)Inputs.I2, EnumStringId = m_InputEnumToStringIdPrefix + Inputs.I2.ToString() });
            result.Add(new EnumValue { Value = (int)Inputs.I3, EnumStringId = m_InputEnumToStringIdPrefix + Inputs.I3.ToString() });
            return result;
        }

        protected virtual IList<EnumValue> GetAvailableOutput()
        {
            // Default output choices: ALL plus O1 and O2, with ids built from
            // m_OutputEnumToStringIdPrefix in the same way as the inputs.
            List<EnumValue> result = new List<EnumValue>();
            result.Add(new EnumValue { Value = (int)Outputs.ALL, EnumStringId = m_OutputEnumToStringIdPrefix + Outputs.ALL.ToString() });
            result.Add(new EnumValue { Value = (int)Outputs.O1, EnumStringId = m_OutputEnumToStringIdPrefix + Outputs.O1.ToString() });
            result.Add(new EnumValue { Value = (int)Outputs.O2, EnumStringId = m_OutputEnumToStringIdPrefix + Outputs.O2.ToString() });
            return result;
        }

        /// <summary>
        /// Note: This function is providing if name of the alarm will be supported for new versions or not.
        /// </summary>
        /// <param name="alarm"></param>
        protected void UpdateAlarmName(CAlarmB30 alarm)
        {
            // Adds or replaces the alarm's "Name" dependency entry so the name is tied to minimum
            // JBus version m_Name32ByteJBusVersion and is always marked as supported.
            // ReadServiceForced calls this for each alarm before filling it.
            bool isSupportedInCurrentVersion = true;
            if (alarm.PropertyDependencyDictionary.Keys.Contains("Name"))
            {
                alarm.PropertyDependencyDictionary["Name"] = new CPropertyDependencyItem { MinJbusVersion = m_Name32ByteJBusVersion, IsSupportedInCurrentVersion = isSupportedInCurrentVersion };
            }
            else
            {
                alarm.PropertyDependencyDictionary.Add("Name", new CPropertyDependencyItem { MinJbusVersion = m_Name32ByteJBusVersion, IsSupportedInCurrentVersion = isSupportedInCurrentVersion });
            }
        }

    }
}
