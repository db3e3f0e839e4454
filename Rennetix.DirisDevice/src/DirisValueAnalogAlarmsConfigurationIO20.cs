/*
 * Reads and writes the analog alarm configuration of an IO20 module as a series of equal Modbus
 * register blocks, one per alarm, starting at m_Address and spaced by the OccurencesOffset
 * attribute. ReadServiceForced reads up to m_NumberofAlarms blocks and turns each into a
 * CAnalogAlarmB30, and WriteServiceForced packs each alarm back into the same 33-word layout.
 * Option-module services get a 1-based instance suffix such as IAnalogInputAbsVal2:
 * optionModuleServices decides when the suffix is added on read, and optionModuleDictionary maps
 * the suffixed name back to a base name and instance index on write. Virtual methods let derived
 * classes change the alarm type, service list and input and output choices.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Runtime.CompilerServices;
using System.Resources;
using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.Services;
using Rennetix.ProtocolModBus;
using Rennetix.DCSDataAccessLayer;

namespace Rennetix.DirisDevice
{
    public class DirisValueAnalogAlarmsConfigurationIO20 : DirisValueAlarmsConfigurationB30
    {
        #region Private Variables
        protected const string AcknowledgementMethodString = "Acknowledgment_";
        protected const string XML_ATTR_OCCURENCESOFFSET = "OccurencesOffset";
        /// <summary>
        /// Distance in registers between consecutive alarm blocks; a missing attribute leaves 0 and
        /// a failed TryParse also sets 0, which would place every alarm at m_Address.
        /// </summary>
        protected ushort m_OccurencesOffset;

        /// <summary>
        /// Base service names whose ServiceID gets an instance suffix on read.
        /// </summary>
        private List<string> optionModuleServices;
        /// <summary>
        /// Maps a suffixed name to its base name and 0-based instance index, and must stay the
        /// inverse of the suffixing done on read; for example IAnalogInputAbsValAvg1 maps to
        /// IAnalogInputAbsValAvg with index 0.
        /// </summary>
        protected Dictionary<string, OptionModuleServiceItem> optionModuleDictionary;
        #endregion

        #region Constructors

        public DirisValueAnalogAlarmsConfigurationIO20(XElement xml_node_param)
            : base(xml_node_param)
        {
            if (null != xml_node_param)
            {
                XAttribute address = xml_node_param.Attribute(XML_ATTR_OCCURENCESOFFSET);
                if (null != address)
                {
                    if (!ushort.TryParse(address.Value, out m_OccurencesOffset))
                    {

                    }
                }
                else
                {
                }
            }
            else
            {

            }

            m_protoValue = new ModBusValueList();
            this.m_serviceValue = new CSectionContentAlarmsB30();

            optionModuleServices = new List<string>();
            optionModuleServices.Add("IAnalogInputAbsVal");
            optionModuleServices.Add("IAnalogInputAbsValAvg");

            optionModuleDictionary = new Dictionary<string, OptionModuleServiceItem>();
            optionModuleDictionary.Add("IAnalogInputAbsVal1", new OptionModuleServiceItem("IAnalogInputAbsVal", 0));
            optionModuleDictionary.Add("IAnalogInputAbsVal2", new OptionModuleServiceItem("IAnalogInputAbsVal", 1));
            optionModuleDictionary.Add("IAnalogInputAbsValAvg1", new OptionModuleServiceItem("IAnalogInputAbsValAvg", 0));
            optionModuleDictionary.Add("IAnalogInputAbsValAvg2", new OptionModuleServiceItem("IAnalogInputAbsValAvg", 1));
        }
        #endregion

        #region Public Methods
        protected override void UpdateServiceValue(object cacheParam = null)
        {
        }

        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult result;
            ushort[] values;
            bool isExceptionOccured = false;
            ProtocolModBus.ProtocolModBus modbus = (ProtocolModBus.ProtocolModBus)base.Protocol;
            CSectionContentAlarmsB30 AlarmsConfig = (CSectionContentAlarmsB30)this.m_serviceValue;
            double jbusVersion = 0 ;
            // The alarm list is rebuilt on every read, so alarms from an earlier read never carry
            // over.
            AlarmsConfig.Alarms = new List<CAlarmB30>();
            // Block k is read at m_Address + k * m_OccurencesOffset: with address 1000, offset 40
            // and three alarms, the reads start at 1000, 1040 and 1080.
            ushort startAddress = this.m_Address;
            for (int i = 0; i < m_NumberofAlarms; i++)
            {
                // Each reply must hold at least 33 words because words 0 to 32 are read below.
                values = modbus.ReadOperation(startAddress, m_Length);
                if (null != values)
                {
                    List<string> serviceList = GetServicesList();
                    CAnalogAlarmB30 alarm = GetAnalogAlarmInstance();
                    UpdateAlarmName(alarm);
                    alarm.AvailableAcknowledgementMethod = AssignAvailableAcknowledgementMethod();
                    alarm.JbusVersion = jbusVersion;
                    // A word 0 of 0 means the alarm is enabled (Yes), and any other value means
                    // No.
                    alarm.Status = values[0] == 0 ? YesNoStatus.Yes : YesNoStatus.No;
                    alarm.Criticality = GetCriticality(values[1]);
                    alarm.AcknowledgementMethod = GetAcknowledgementMethod(values[2]);
                    alarm.InputAcknowledgement = GetInputForAcknowlegement(values[3]);
                    alarm.OutputReport = GetOutputForReport(values[4]);
                    // Words 5 and 6 form one 32-bit service id, which ServiceIdDictionary turns
                    // into a service name.
                    int currServiceId = new TwoWordsModBusValue(values[5], values[6]).IntValue;
                    string serviceName = ServiceIdDictionary.GetInstance().GetNameFromId(currServiceId);
                    // For option-module services, word 7 is added as a 1-based suffix, so
                    // IAnalogInputAbsVal with index 1 becomes IAnalogInputAbsVal2.
                    if (optionModuleServices.Contains(serviceName))
                        alarm.ServiceID = string.Format("{0}{1}", serviceName, values[7] + 1);
                    else
                        alarm.ServiceID = serviceName;

                    alarm.OptionModuleServices = serviceList;
                    alarm.InstanceIndex = values[7];
                    alarm.InstanceType = values[8];
                    alarm.VariableDataAccess = GetVariableDataAccess(values[9]);
                    alarm.HighThreshold = (long)new TwoWordsModBusValue(values[10], values[11]).IntValue;
                    alarm.LowThreshold = (long)new TwoWordsModBusValue(values[12], values[13]).IntValue;
                    // Hysteresis is stored in tenths, so register 25 becomes 2.5.
                    alarm.Hysteresis = values[14] / 10.0;
                    alarm.StartupDelay = (double)values[15];
                    alarm.DropoutDelay = (double)values[16];
                    // Words 17 to 32, sixteen words, hold the alarm name that
                    // GetStringFromWordsReverseValue decodes.
                    ushort[] dataToConvert = new ushort[16];
                    Array.Copy(values, 17, dataToConvert, 0, 16);
                    alarm.Name = DirisValueCommonUtilityFunctions.GetStringFromWordsReverseValue(dataToConvert);
                    alarm.AvailableInputList = GetAvailableInputs();
                    alarm.AvailableOutputList = GetAvailableOutput();
                    alarm.NoOfDeviceInput = (int)(m_NoOfDeviceInput);
                    alarm.NoOfDeviceOutput = (int)m_NoOfDeviceOutput;
                    AlarmsConfig.Alarms.Add(alarm);
                }
                else
                {
                    // A null reply stops the loop; alarms read before it stay in
                    // AlarmsConfig.Alarms, but the method returns the -4 error.
                    isExceptionOccured = true;
                    break;
                }
                startAddress = (ushort)(startAddress + m_OccurencesOffset);
            }
            if (!isExceptionOccured)
            {
                result = new CmdResultOK(s_dev_name, base.Cfg.ServiceName, this.ServiceValue);
            }
            else
            {
                result = new CmdResult(s_dev_name, base.Cfg.ServiceName, -4, string.Format("Unable to read the data", new object[0]));
            }
            return result;
        }

        /// <summary>
        /// Offers both acknowledgement choices; EnumStringId joins the prefix with the enum name,
        /// giving for example Acknowledgment_NoInput.
        /// </summary>
        private List<EnumValue> AssignAvailableAcknowledgementMethod()
        {
            List<EnumValue> ackMethodAvailableList = new List<EnumValue>();
            ackMethodAvailableList.Add(new EnumValue { Value = (int)Acknowledgment.NoInput, EnumStringId = AcknowledgementMethodString + Acknowledgment.NoInput });
            ackMethodAvailableList.Add(new EnumValue { Value = (int)Acknowledgment.WithInput, EnumStringId = AcknowledgementMethodString + Acknowledgment.WithInput });
            return ackMethodAvailableList;
        }

        /// <summary>
        /// Suffixed service names offered to each alarm as OptionModuleServices; each call builds a
        /// new list, so every alarm gets its own instance.
        /// </summary>
        protected virtual List<string> GetServicesList()
        {
            List<string> serviceList = new List<string>();
            serviceList.Add("IAnalogInputAbsVal1");
            serviceList.Add("IAnalogInputAbsVal2");
            serviceList.Add("IAnalogInputAbsValAvg1");
            serviceList.Add("IAnalogInputAbsValAvg2");
            return serviceList;
        }

        /// <summary>
        /// Virtual so a derived class can supply its own alarm subtype; WriteServiceForced casts
        /// each alarm to CAnalogAlarmB30, so an override must return that type or a subclass of it.
        /// </summary>
        protected virtual CAnalogAlarmB30 GetAnalogAlarmInstance()
        {
            return new CAnalogAlarmB30();
        }

        /// <summary>
        /// Maps register codes 0, 1 and 2 to Max, Min and Avg; any other code falls back to Max.
        /// </summary>
        private VariableDataAccess GetVariableDataAccess(ushort value)
        {
            VariableDataAccess variableDataAccess = VariableDataAccess.Max;
            switch (value)
            {
                case 0:
                    variableDataAccess = VariableDataAccess.Max;
                    break;
                case 1:
                    variableDataAccess = VariableDataAccess.Min;
                    break;
                case 2:
                    variableDataAccess = VariableDataAccess.Avg;
                    break;
                default:
                    break;
            }
            return variableDataAccess;
        }

        /// <summary>
        /// Each alarm is unlocked, written into its own block, then saved; the first failed alarm's
        /// result is returned, else that of the last alarm attempted.
        /// </summary>
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, Rennetix.Services.CValue value, Protocol.Protocol protocol)
        {
            ICmdResult result = null;
            ushort[] dataToWrite, twoWordValue;
            ProtocolModBus.ProtocolModBus modbus = (ProtocolModBus.ProtocolModBus)protocol;
            ServiceModBusCfg modBusCfg = (ServiceModBusCfg)service;
            CSectionContentAlarmsB30 AlarmConfig = value as CSectionContentAlarmsB30;
            // A value of any other type gives the -2 result and nothing is written.
            if (null != AlarmConfig)
            {
                // The buffer is reused across alarms, so when ServiceID is empty the words 5 to 7
                // are written as zeros.
                dataToWrite = new ushort[33];
                int index = 0;
                ICmdResult failedResult = null;
                // foreach casts each CAlarmB30 to CAnalogAlarmB30, so a list holding another alarm
                // type throws InvalidCastException; with an empty list, result stays null and null
                // is returned.
                foreach (CAnalogAlarmB30 analogAlarm in AlarmConfig.Alarms)
                {
                    // Unlock runs before each alarm's write; when it fails or returns null, that
                    // alarm is skipped, but index still advances, so later alarms keep their own
                    // blocks.
                    result = UnlockRegister(s_dev_name, service, value, protocol);
                    if (null != result && result.Success)
                    {
                        // Reverses the read mapping: Yes is written as 0 and any other status as
                        // 1.
                        dataToWrite[0] = (ushort)(analogAlarm.Status == YesNoStatus.Yes ? 0 : 1);
                        dataToWrite[1] = SetCriticality(analogAlarm.Criticality);
                        dataToWrite[2] = SetAcknowledgementMethod(analogAlarm.AcknowledgementMethod);
                        dataToWrite[3] = SetInputForAcknowlegement(analogAlarm.InputAcknowledgement);
                        dataToWrite[4] = SetOutputForReport(analogAlarm.OutputReport);
                        if (!string.IsNullOrEmpty(analogAlarm.ServiceID))
                        {
                            int serviceId;
                            // Suffixed option-module names are resolved through
                            // optionModuleDictionary, so IAnalogInputAbsVal2 writes the id of
                            // IAnalogInputAbsVal with instance index 1, undoing the suffix added
                            // on read.
                            if (optionModuleDictionary.Keys.Contains(analogAlarm.ServiceID))
                            {
                                OptionModuleServiceItem optionItem = optionModuleDictionary[analogAlarm.ServiceID];
                                serviceId = ServiceIdDictionary.GetInstance().GetIdFromName(optionItem.ServiceName);
                                dataToWrite[7] = optionItem.InstanceIndex;
                            }
                            else
                            {
                                serviceId = ServiceIdDictionary.GetInstance().GetIdFromName(analogAlarm.ServiceID);
                                dataToWrite[7] = (ushort)analogAlarm.InstanceIndex; // Analog alarm instance index
                            }
                            twoWordValue = DirisValueCommonUtilityFunctions.GetWordsFromTwoWordsValue(serviceId);
                            dataToWrite[5] = twoWordValue[0];
                            dataToWrite[6] = twoWordValue[1];

                        }
                        else
                        {
                            dataToWrite[5] = 0; dataToWrite[6] = 0; dataToWrite[7] = 0;
                        }
                        dataToWrite[8] = (ushort)(analogAlarm.InstanceType);
                        dataToWrite[9] = SetVariableDataAccess(analogAlarm.VariableDataAccess);
                        // Thresholds are narrowed from long to int and then split into two words,
                        // matching the 32-bit pairs read from words 10 to 13.
                        twoWordValue = DirisValueCommonUtilityFunctions.GetWordsFromTwoWordsValue((int)(analogAlarm.HighThreshold));
                        dataToWrite[10] = twoWordValue[0];
                        dataToWrite[11] = twoWordValue[1];
                        twoWordValue = DirisValueCommonUtilityFunctions.GetWordsFromTwoWordsValue((int)(analogAlarm.LowThreshold));
                        dataToWrite[12] = twoWordValue[0];
                        dataToWrite[13] = twoWordValue[1];
                        // Hysteresis goes back to tenths and is truncated: 2.5 becomes 25, and
                        // 2.57 also becomes 25.
                        dataToWrite[14] = (ushort)(analogAlarm.Hysteresis * 10);
                        dataToWrite[15] = (ushort)(analogAlarm.StartupDelay);
                        dataToWrite[16] = (ushort)(analogAlarm.DropoutDelay);
                        twoWordValue = DirisValueCommonUtilityFunctions.GetWordsReverseValueFromString(analogAlarm.Name, 16);// Max 32 characters of the alarm name are written, two per word
                        dataToWrite[17] = twoWordValue[0];
                        dataToWrite[18] = twoWordValue[1];
                        dataToWrite[19] = twoWordValue[2];
                        dataToWrite[20] = twoWordValue[3];
                        dataToWrite[21] = twoWordValue[4];
                        dataToWrite[22] = twoWordValue[5];
                        dataToWrite[23] = twoWordValue[6];
                        dataToWrite[24] = twoWordValue[7];
                        dataToWrite[25] = twoWordValue[8];
                        dataToWrite[26] = twoWordValue[9];
                        dataToWrite[27] = twoWordValue[10];
                        dataToWrite[28] = twoWordValue[11];
                        dataToWrite[29] = twoWordValue[12];
                        dataToWrite[30] = twoWordValue[13];
                        dataToWrite[31] = twoWordValue[14];
                        dataToWrite[32] = twoWordValue[15];
                        // Alarm k is written at the address it was read from, m_Address + k *
                        // m_OccurencesOffset; SaveRegister follows only a successful write, and
                        // its result becomes this alarm's result.
                        result = modbus.Write(s_dev_name, modBusCfg, (ushort)(this.m_Address +  (index * m_OccurencesOffset)), dataToWrite);
                        if (null != result && result.Success)
                            result = SaveRegister(s_dev_name, service, value, protocol);
                    }
                    // Only the first failure is kept for the final result; a null result is not
                    // counted as a failure.
                    if (failedResult == null && result != null && !result.Success)
                    {
                        failedResult = result;
                    }
                    index++;
                    // Stops once m_NumberofAlarms blocks have been handled, so further alarms in
                    // the list are not written.
                    if (index == m_NumberofAlarms)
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
                result = new CmdResult(s_dev_name, modBusCfg.ServiceName, -2);
            }
            return result;
        }

        /// <summary>
        /// Reverses GetVariableDataAccess: Max, Min and Avg become 0, 1 and 2, and any other value
        /// writes 0.
        /// </summary>
        private ushort SetVariableDataAccess(VariableDataAccess data)
        {
            ushort value = 0;
            switch (data)
            {
                case VariableDataAccess.Max:
                    value = 0;
                    break;
                case VariableDataAccess.Min:
                    value = 1;
                    break;
                case VariableDataAccess.Avg:
                    value = 2;
                    break;
            }
            return value;
        }

        #endregion

        /// <summary>
        /// The default lists hold only None and HasNoOutput; derived classes can override these
        /// methods to offer more choices.
        /// </summary>
        protected virtual IList<EnumValue> GetAvailableInputs()
        {
            List<EnumValue> availableInputList = new List<EnumValue>();
            availableInputList.Add(new EnumValue { Value = (int)Inputs.None, EnumStringId = m_InputEnumToStringIdPrefix + Inputs.None.ToString() });
            return availableInputList;
        }

        protected virtual IList<EnumValue> GetAvailableOutput()
        {
            List<EnumValue> availableOutputList = new List<EnumValue>();
            availableOutputList.Add(new EnumValue { Value = (int)Outputs.HasNoOutput, EnumStringId = m_OutputEnumToStringIdPrefix + Outputs.HasNoOutput.ToString() });
            return availableOutputList;
        }

        #region Private Method
        /// <summary>
        /// Records that Name needs JBus version m_Name32ByteJBusVersion and is supported; the entry
        /// is overwritten when the key exists and added otherwise, because Add alone would throw on
        /// an existing key.
        /// </summary>
        protected void UpdateAlarmName(CAlarmB30 alarm)
        {
            bool isNameSupport = true;
            if(alarm.PropertyDependencyDictionary.Keys.Contains("Name"))
                alarm.PropertyDependencyDictionary["Name"] = new CPropertyDependencyItem { MinJbusVersion = (double)m_Name32ByteJBusVersion, IsSupportedInCurrentVersion = isNameSupport };
            else
                alarm.PropertyDependencyDictionary.Add("Name", new CPropertyDependencyItem { MinJbusVersion = (double)m_Name32ByteJBusVersion, IsSupportedInCurrentVersion = isNameSupport });
        }
        #endregion
    }
}
