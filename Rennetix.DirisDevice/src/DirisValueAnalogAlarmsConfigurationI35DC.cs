/*
 * Reads and writes a Modbus device's table of analog alarm settings. Each alarm is one fixed-size
 * register block, and the blocks are placed m_OccurencesOffset registers apart starting at
 * m_Address. ReadServiceForced decodes each 33-word block into a CAnalogAlarmEE100 and collects
 * them in the shared m_serviceValue. WriteServiceForced encodes each alarm into the same layout,
 * then unlocks, writes and saves its block one alarm at a time. Option-module services are stored
 * as a base service ID plus a zero-based instance index, and the constructor's two tables turn
 * that pair into a numbered name on read and back again on write.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    using Rennetix.DCSDataAccessLayer;
    using Rennetix.Protocol;
    using Rennetix.ProtocolModBus;
    using Rennetix.Services;
    
    /// <summary>
    /// Analog alarm configuration that reuses the EE100 alarm type and its input and output lists,
    /// and decodes and encodes its own register layout.
    /// </summary>
    public class DirisValueAnalogAlarmsConfigurationI35DC : DirisValueAnalogAlarmsConfigurationEE100
    {
        /// <summary>
        /// Base service names whose alarms carry an instance number; on read, a service in this
        /// list gets the one-based instance appended, so IPartialMeter with index 2 becomes
        /// IPartialMeter3.
        /// </summary>
        List<string> optionModuleServices;
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="xml_node_param"></param>
        public DirisValueAnalogAlarmsConfigurationI35DC(XElement xml_node_param)
            : base(xml_node_param)
        {
            XAttribute attr = null;
            // A null node or a missing attribute leaves m_OccurencesOffset as it was; a value that
            // does not parse as a ushort sets it to 0, because TryParse writes 0 on failure, and
            // every alarm would then use the same start address.
            if (xml_node_param != null)
            {
                attr = xml_node_param.Attribute(XML_ATTR_OCCURENCESOFFSET);
                if (attr != null)
                {
                    if (!ushort.TryParse(attr.Value, out m_OccurencesOffset))
                    {
                        //"m_OccurencesOffset" from attribute has'nt got good format
                    }
                }
                else
                {
                }
            }
            else
            {
            }
            // These replace the value objects set by the base constructor, so the section content
            // read and written below is a CSectionContentAlarmsB30.
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CSectionContentAlarmsB30();
            optionModuleServices = new List<string>();
            optionModuleServices.Add("IInstTemperature");
            optionModuleServices.Add("IAvgTemperature");
            optionModuleServices.Add("IAnalogInputAbsVal");
            optionModuleServices.Add("IAnalogInputAbsValAvg");
            optionModuleServices.Add("IPartialMeter");
            // Maps each numbered name to its base service and zero-based instance, the reverse of
            // the naming done on read; IAnalogInputAbsValAvg5 splits into IAnalogInputAbsValAvg
            // and index 4. Temperatures have 4 entries, analog inputs 8 each and partial meters
            // 10.
            optionModuleDictionary = new Dictionary<string, OptionModuleServiceItem>();
            optionModuleDictionary.Add("IInstTemperature1", new OptionModuleServiceItem("IInstTemperature", 0));
            optionModuleDictionary.Add("IInstTemperature2", new OptionModuleServiceItem("IInstTemperature", 1));
            optionModuleDictionary.Add("IInstTemperature3", new OptionModuleServiceItem("IInstTemperature", 2));
            optionModuleDictionary.Add("IInstTemperature4", new OptionModuleServiceItem("IInstTemperature", 3));
            optionModuleDictionary.Add("IAvgTemperature1", new OptionModuleServiceItem("IAvgTemperature", 0));
            optionModuleDictionary.Add("IAvgTemperature2", new OptionModuleServiceItem("IAvgTemperature", 1));
            optionModuleDictionary.Add("IAvgTemperature3", new OptionModuleServiceItem("IAvgTemperature", 2));
            optionModuleDictionary.Add("IAvgTemperature4", new OptionModuleServiceItem("IAvgTemperature", 3));
            optionModuleDictionary.Add("IAnalogInputAbsVal1", new OptionModuleServiceItem("IAnalogInputAbsVal", 0));
            optionModuleDictionary.Add("IAnalogInputAbsVal2", new OptionModuleServiceItem("IAnalogInputAbsVal", 1));
            optionModuleDictionary.Add("IAnalogInputAbsVal3", new OptionModuleServiceItem("IAnalogInputAbsVal", 2));
            optionModuleDictionary.Add("IAnalogInputAbsVal4", new OptionModuleServiceItem("IAnalogInputAbsVal", 3));
            optionModuleDictionary.Add("IAnalogInputAbsVal5", new OptionModuleServiceItem("IAnalogInputAbsVal", 4));
            optionModuleDictionary.Add("IAnalogInputAbsVal6", new OptionModuleServiceItem("IAnalogInputAbsVal", 5));
            optionModuleDictionary.Add("IAnalogInputAbsVal7", new OptionModuleServiceItem("IAnalogInputAbsVal", 6));
            optionModuleDictionary.Add("IAnalogInputAbsVal8", new OptionModuleServiceItem("IAnalogInputAbsVal", 7));
            optionModuleDictionary.Add("IAnalogInputAbsValAvg1", new OptionModuleServiceItem("IAnalogInputAbsValAvg", 0));
            optionModuleDictionary.Add("IAnalogInputAbsValAvg2", new OptionModuleServiceItem("IAnalogInputAbsValAvg", 1));
            optionModuleDictionary.Add("IAnalogInputAbsValAvg3", new OptionModuleServiceItem("IAnalogInputAbsValAvg", 2));
            optionModuleDictionary.Add("IAnalogInputAbsValAvg4", new OptionModuleServiceItem("IAnalogInputAbsValAvg", 3));
            optionModuleDictionary.Add("IAnalogInputAbsValAvg5", new OptionModuleServiceItem("IAnalogInputAbsValAvg", 4));
            optionModuleDictionary.Add("IAnalogInputAbsValAvg6", new OptionModuleServiceItem("IAnalogInputAbsValAvg", 5));
            optionModuleDictionary.Add("IAnalogInputAbsValAvg7", new OptionModuleServiceItem("IAnalogInputAbsValAvg", 6));
            optionModuleDictionary.Add("IAnalogInputAbsValAvg8", new OptionModuleServiceItem("IAnalogInputAbsValAvg", 7));
            optionModuleDictionary.Add("IPartialMeter1", new OptionModuleServiceItem("IPartialMeter", 0));
            optionModuleDictionary.Add("IPartialMeter2", new OptionModuleServiceItem("IPartialMeter", 1));
            optionModuleDictionary.Add("IPartialMeter3", new OptionModuleServiceItem("IPartialMeter", 2));
            optionModuleDictionary.Add("IPartialMeter4", new OptionModuleServiceItem("IPartialMeter", 3));
            optionModuleDictionary.Add("IPartialMeter5", new OptionModuleServiceItem("IPartialMeter", 4));
            optionModuleDictionary.Add("IPartialMeter6", new OptionModuleServiceItem("IPartialMeter", 5));
            optionModuleDictionary.Add("IPartialMeter7", new OptionModuleServiceItem("IPartialMeter", 6));
            optionModuleDictionary.Add("IPartialMeter8", new OptionModuleServiceItem("IPartialMeter", 7));
            optionModuleDictionary.Add("IPartialMeter9", new OptionModuleServiceItem("IPartialMeter", 8));
            optionModuleDictionary.Add("IPartialMeter10", new OptionModuleServiceItem("IPartialMeter", 9));
        }

        /// <summary>
        /// Get instance of analog alarm which are inherited from CAnalogAlarmB30
        /// </summary>
        /// <returns></returns>
        override protected CAnalogAlarmB30 GetAnalogAlarmInstance()
        {
            // Builds a new object on each call, so every alarm decoded by ReadServiceForced is a
            // separate CAnalogAlarmEE100.
            return new CAnalogAlarmEE100();
        }


        /// <summary>
        /// Get available Inputs for Acknowlegement.
        /// </summary>
        /// <param name="Cfg"></param>
        /// <param name="protocol"></param>
        /// <returns></returns>
        override protected IList<EnumValue> GetAvailableInputsForAcknowlegement(ServiceCfg Cfg, Protocol protocol)
        {
            // Ignores Cfg and protocol and returns the EE100 list of acknowledgement inputs.
            return GetAvailableInputsForAcknowlegementEE100();
        }



        /// <summary>
        /// Get available outputs for report.
        /// </summary>
        /// <param name="Cfg"></param>
        /// <param name="protocol"></param>
        /// <returns></returns>
        override protected IList<EnumValue> GetAvailableOutputForReport(ServiceCfg Cfg, Protocol protocol)
        {
            // Ignores Cfg and protocol and returns the EE100 list of report outputs.
            return GetAvailableOutputForReportEE100();
        }

        override protected List<string> GetOptionModulesList()
        {
            // Returns a new empty list on every call, so no option modules are offered through
            // this hook; the numbered naming comes from optionModuleServices and
            // optionModuleDictionary instead.
            return new List<string>();
        }


        /// <summary>
        /// Forcely read the configuration item from device.
        /// </summary>
        /// <param name="s_dev_name">The device name.</param>
        /// <param name="param">Additoinal parameters.</param>
        /// <returns>The service value for the reading operation.</returns>
        override public ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult result;

            ushort[] buffer;
            // Set to true only when a read returns null; it then selects the error result below.
            bool isReadOk = false;
            ushort occurenceDecalage;

            var mb_prot = (ProtocolModBus)Protocol;
            var value = (CSectionContentAlarmsB30)m_serviceValue;

            // Stays 0 in this method, so every alarm built here gets JbusVersion 0.
            double jbusVersion = 0;

            // Each call starts a fresh list in the shared m_serviceValue, so alarms from an
            // earlier read are gone even if this read fails.
            value.Alarms = new List<CAlarmB30>();

            // Start address of the current alarm block: it begins at m_Address and grows by
            // m_OccurencesOffset per alarm, so address 1000 with offset 40 puts the third alarm at
            // 1080.
            occurenceDecalage = m_Address;
            int i;
            for ( i = 0; i < m_NumberofAlarms; i++)
            {
                // Reads m_Length words; the decoding below indexes words 0 to 32, so m_Length must
                // be at least 33.
                buffer = mb_prot.ReadOperation(occurenceDecalage, m_Length);
                if (buffer != null)
                {
                    CAnalogAlarmB30 analogAlarmB30;
                    analogAlarmB30 = GetAnalogAlarmInstance();
                    // Sets the Name dependency entry before any field is filled.
                    UpdateAlarmName(analogAlarmB30);
                    analogAlarmB30.JbusVersion = jbusVersion;
                    // Word 0 is inverted: 0 on the device means Yes and any other value means No;
                    // the write path stores Yes as 0 and No as 1.
                    analogAlarmB30.Status = buffer[0] == 0 ? YesNoStatus.Yes : YesNoStatus.No;
                    analogAlarmB30.Criticality = GetCriticality(buffer[1]);
                    analogAlarmB30.AcknowledgementMethod = GetAcknowledgementMethod(buffer[2]);
                    analogAlarmB30.InputAcknowledgement = GetInputForAcknowlegement(buffer[3]);
                    analogAlarmB30.OutputReport = GetOutputForReport(buffer[4]);
                    // Words 5 and 6 form one service ID, which the shared ServiceIdDictionary
                    // turns into a name.
                    int H = new TwoWordsModBusValue(buffer[5], buffer[6]).IntValue;
                    String serviceName = ServiceIdDictionary.GetInstance().GetNameFromId(H);
                    // For option-module services word 7 holds a zero-based instance, so index 0 of
                    // IInstTemperature gives IInstTemperature1, a key of optionModuleDictionary;
                    // other services keep their plain name.
                    if (optionModuleServices.Contains(serviceName))
                        analogAlarmB30.ServiceID = serviceName + (buffer[7] + 1);
                    else
                        analogAlarmB30.ServiceID = serviceName;
                    analogAlarmB30.InstanceIndex = buffer[7];
                    analogAlarmB30.InstanceType = buffer[8];
                    analogAlarmB30.VariableDataAccess = GetVariableDataAccess(buffer[9]);
                    // Both thresholds are two-word integers widened to long; the write path
                    // narrows them back to int.
                    analogAlarmB30.HighThreshold = (long)new TwoWordsModBusValue(buffer[10], buffer[11]).IntValue;
                    analogAlarmB30.LowThreshold = (long)new TwoWordsModBusValue(buffer[12], buffer[13]).IntValue;
                    // Hysteresis is stored in tenths, so a raw 25 reads as 2.5.
                    analogAlarmB30.Hysteresis = buffer[14] / 10.0;
                    analogAlarmB30.StartupDelay = buffer[15];
                    analogAlarmB30.DropoutDelay = buffer[16];

                    // Words 17 to 32 hold the 16-word name field, decoded by
                    // GetStringFromWordsReverseValue, the counterpart of the helper used on write.
                    ushort[] buff = new ushort[16];
                    Array.Copy(buffer, 17, buff, 0, 16);
                    analogAlarmB30.Name = DirisValueCommonUtilityFunctions.GetStringFromWordsReverseValue(buff);

                    value.Alarms.Add(analogAlarmB30);
                }
                else
                {
                    // A failed read stops the loop; alarms decoded so far stay in value.Alarms,
                    // but the result is error -4.
                    isReadOk = true;
                    break;
                }
                occurenceDecalage += m_OccurencesOffset;
            }

            if (!isReadOk)
            {
                // When m_NumberofAlarms is 0 no register is read, and the result is OK with an
                // empty alarm list.
                result = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
            }
            else
            {
                result = new CmdResult(s_dev_name, Cfg.ServiceName, -4, string.Format("Unable to read the data"));
            }

            return result;
        }


        /// <summary>
        /// Forcely write configuration item to device.
        /// </summary>
        /// <param name="s_dev_name">The device name.</param>
        /// <param name="service">The servie value of the service which contains all information.</param>
        /// <param name="value">The value to write.</param>
        /// <param name="protocol">The protocol info.</param>
        /// <returns></returns>
        override public ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol protocol)
        {
            // cmd_result tracks the latest step, while failed_result keeps the first failure so
            // that later successes cannot hide it.
            ICmdResult cmd_result = null;
            ICmdResult failed_result = null;
            ushort[] data;
            ushort[] valueOfOneWord;

            var mb_prot = (ProtocolModBus)protocol;
            var mb_cfg = (ServiceModBusCfg)service;

            // A value that is not a CSectionContentAlarmsB30 gets error -2 and nothing is written.
            CSectionContentAlarmsB30 alarmsData = value as CSectionContentAlarmsB30;

            if (alarmsData != null)
            {
                // One 33-word buffer is reused for every alarm, so if ServiceID is empty, words 5
                // to 7 are cleared to 0.
                data = new ushort[33];
                int i = 0;
                // The foreach casts each entry to CAnalogAlarmB30, so an entry of another
                // CAlarmB30 type throws InvalidCastException; an empty list writes nothing and
                // returns null.
                foreach (CAnalogAlarmB30 alarm in alarmsData.Alarms)
                {
                    // Each alarm gets its own unlock, write and save sequence; if the unlock
                    // fails, that alarm is skipped and the loop goes on to the next one.
                    cmd_result = UnlockRegister(s_dev_name, service, value, protocol);

                    if (cmd_result != null && cmd_result.Success)
                    {
                        // Same inverted encoding as on read: Yes becomes 0 and No becomes 1.
                        data[0] = (ushort)(alarm.Status == YesNoStatus.Yes ? 0 : 1); ;
                        data[1] = SetCriticality(alarm.Criticality);
                        data[2] = SetAcknowledgementMethod(alarm.AcknowledgementMethod);
                        data[3] = SetInputForAcknowlegement(alarm.InputAcknowledgement);
                        data[4] = SetOutputForReport(alarm.OutputReport);

                        if (!string.IsNullOrEmpty(alarm.ServiceID))
                        {
                            int serviceId;
                            // Numbered option-module names are split back into base service and
                            // instance, so IPartialMeter10 gives service IPartialMeter and word 7
                            // = 9; other names use the alarm's own InstanceIndex.
                            if (optionModuleDictionary.Keys.Contains(alarm.ServiceID))
                            {
                                OptionModuleServiceItem temp = optionModuleDictionary[alarm.ServiceID];
                                serviceId = ServiceIdDictionary.GetInstance().GetIdFromName(temp.ServiceName);
                                data[7] = temp.InstanceIndex;
                            }
                            else
                            {
                                serviceId = ServiceIdDictionary.GetInstance().GetIdFromName(alarm.ServiceID);
                                data[7] = (ushort)alarm.InstanceIndex;
                            }

                            // The service ID is split into words 5 and 6, the pair that
                            // ReadServiceForced joins again with TwoWordsModBusValue.
                            valueOfOneWord = DirisValueCommonUtilityFunctions.GetWordsFromTwoWordsValue(serviceId);
                            data[5] = valueOfOneWord[0];
                            data[6] = valueOfOneWord[1];
                        }
                        else
                        {
                            data[5] = 0; data[6] = 0; data[7] = 0;
                        }
                        data[8] = (ushort)alarm.InstanceType;
                        data[9] = SetVariableDataAccess(alarm.VariableDataAccess);
                        // Thresholds are cast from long to int and then split into words 10-11
                        // (high) and 12-13 (low).
                        valueOfOneWord = DirisValueCommonUtilityFunctions.GetWordsFromTwoWordsValue((int)alarm.HighThreshold);
                        data[10] = valueOfOneWord[0]; data[11] = valueOfOneWord[1];
                        valueOfOneWord = DirisValueCommonUtilityFunctions.GetWordsFromTwoWordsValue((int)alarm.LowThreshold);
                        data[12] = valueOfOneWord[0]; data[13] = valueOfOneWord[1];
                        // Stored in tenths again, so 2.5 becomes 25; the cast truncates, so 2.57
                        // also becomes 25.
                        data[14] = (ushort)(alarm.Hysteresis * 10);
                        data[15] = (ushort)alarm.StartupDelay;
                        data[16] = (ushort)alarm.DropoutDelay;

                        // The name is packed into 16 words placed at words 17 to 32, matching the
                        // 16-word field decoded on read.
                        valueOfOneWord = DirisValueCommonUtilityFunctions.GetWordsReverseValueFromString(alarm.Name, 16);
                        data[17] = valueOfOneWord[0];
                        data[18] = valueOfOneWord[1];
                        data[19] = valueOfOneWord[2];
                        data[20] = valueOfOneWord[3];
                        data[21] = valueOfOneWord[4];
                        data[22] = valueOfOneWord[5];
                        data[23] = valueOfOneWord[6];
                        data[24] = valueOfOneWord[7];
                        data[25] = valueOfOneWord[8];
                        data[26] = valueOfOneWord[9];
                        data[27] = valueOfOneWord[10];
                        data[28] = valueOfOneWord[11];
                        data[29] = valueOfOneWord[12];
                        data[30] = valueOfOneWord[13];
                        data[31] = valueOfOneWord[14];
                        data[32] = valueOfOneWord[15];

                        // Alarm i goes to m_Address + i * m_OccurencesOffset, the same address the
                        // read loop reaches for that alarm; the save runs only after a successful
                        // write.
                        cmd_result = mb_prot.Write(s_dev_name, mb_cfg, (ushort)(m_Address + i * m_OccurencesOffset), data);
                        if (cmd_result != null && cmd_result.Success)
                            cmd_result = SaveRegister(s_dev_name, service, value, protocol);
                    }
                    if (cmd_result != null && !cmd_result.Success && failed_result == null)
                        failed_result = cmd_result;
                    // Alarms beyond m_NumberofAlarms are ignored; the result returned is that of
                    // the first failed alarm, else of the last alarm handled.
                    if (++i == m_NumberofAlarms)
                        break;
                }
            }
            else
                cmd_result = new CmdResult(s_dev_name, mb_cfg.ServiceName, -2);

            if (failed_result != null)
                cmd_result = failed_result;
            return cmd_result;
        }

        /// <summary>
        /// Encodes word 9 as Instantaneous 0, MeasureAverage 1 and Overload 2; any other enum value
        /// also gives 0.
        /// </summary>
        private ushort SetVariableDataAccess(VariableDataAccess data)
        {
            ushort f_result = 0;

            switch (data)
            {
                case VariableDataAccess.Instantaneous:
                    f_result = 0;
                    break;
                case VariableDataAccess.MeasureAverage:
                    f_result = 1;
                    break;
                case VariableDataAccess.Overload:
                    f_result = 2;
                    break;
            }

            return f_result;
        }

        /// <summary>
        /// Inverse of SetVariableDataAccess; any raw value other than 1 or 2 reads as
        /// Instantaneous.
        /// </summary>
        private VariableDataAccess GetVariableDataAccess(ushort value)
        {
            VariableDataAccess f_result = VariableDataAccess.Instantaneous;

            switch (value)
            {
                case 0:
                    f_result = VariableDataAccess.Instantaneous;
                    break;
                case 1:
                    f_result = VariableDataAccess.MeasureAverage;
                    break;
                case 2:
                    f_result = VariableDataAccess.Overload;
                    break;
            }

            return f_result;
        }
        /// <summary>
        /// Adds or replaces the Name dependency so the alarm holds exactly one such entry, with
        /// minimum JBUS version m_Name32ByteJBusVersion and marked as supported.
        /// </summary>
        protected void UpdateAlarmName(CAlarmB30 alarm)
        {
            bool isSupported = true;
            if (alarm.PropertyDependencyDictionary.Keys.Contains("Name"))
                alarm.PropertyDependencyDictionary["Name"] =
                    new CPropertyDependencyItem { MinJbusVersion = m_Name32ByteJBusVersion, IsSupportedInCurrentVersion = isSupported };
            else
                alarm.PropertyDependencyDictionary.Add("Name", new CPropertyDependencyItem { MinJbusVersion = m_Name32ByteJBusVersion, IsSupportedInCurrentVersion = isSupported });
        }
        /// <summary>
        /// Overrides only to pass the input straight to the base encoding.
        /// </summary>
        protected override ushort SetInputForAcknowlegement(Inputs input)
        {
            return base.SetInputForAcknowlegement(input);
        }
    }
}
