/*
 * Reads and writes the analog alarm configuration of a device over Modbus, one register block per
 * alarm occurrence, with blocks spaced by an offset read from XML. ReadServiceForced decodes each
 * block into an alarm object and collects them in the CSectionContentAlarmsB30 held in
 * m_serviceValue. WriteServiceForced encodes the alarms back into the same layout and unlocks,
 * writes, names and saves each one. A device stores an option-module service as a base service id
 * plus a zero-based instance index. It is shown as the base name with a one-based suffix: reading
 * builds that name and writing splits it again through optionModuleDictionary.
 */
using Rennetix.DCSDataAccessLayer;
using Rennetix.Device;
using Rennetix.Driver;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Alarm-section service for analog alarms. Subclasses can change which alarm type is created
    /// and which option-module names are offered.
    /// </summary>
    public class DirisValueAnalogAlarmsConfigurationB30 : DirisValueAlarmsConfigurationB30
    {
        /// <summary>
        /// XML attribute giving the register distance between consecutive alarm blocks.
        /// </summary>
        protected const string XML_ATTR_OCCURENCESOFFSET = "OccurencesOffset";
        /// <summary>
        /// Stays 0 when the attribute is missing or does not parse, because TryParse writes 0 on
        /// failure. Every occurrence is then read and written at m_Address.
        /// </summary>
        protected ushort m_OccurencesOffset;

        /// <summary>
        /// Base service names whose decoded name gets an instance suffix on read.
        /// </summary>
        private List<string> optionModuleServices;
        /// <summary>
        /// Maps a suffixed name to its base service and zero-based instance index. For example,
        /// "IPartialMeter10" maps to IPartialMeter with index 9, which is the inverse of the read
        /// side's data[7] + 1.
        /// </summary>
        protected Dictionary<string, OptionModuleServiceItem> optionModuleDictionary;

        public DirisValueAnalogAlarmsConfigurationB30(XElement xml_node_param)
            : base(xml_node_param)
        {
            // A null node skips attribute parsing but still builds the value holders and lookup
            // tables below.
            if (xml_node_param != null)
            {
                XAttribute temp;
                temp = xml_node_param.Attribute(XML_ATTR_OCCURENCESOFFSET);
                if (temp != null)
                {
                    ushort.TryParse(temp.Value, out m_OccurencesOffset);
                }
            }
            // m_serviceValue is the section whose Alarms list ReadServiceForced rebuilds and
            // returns through ServiceValue.
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CSectionContentAlarmsB30();

            optionModuleServices = new List<string>();
            optionModuleServices.Add("IInstTemperature");
            optionModuleServices.Add("IAvgTemperature");
            optionModuleServices.Add("IAnalogInputAbsVal");
            optionModuleServices.Add("IAnalogInputAbsValAvg");
            optionModuleServices.Add("IPartialMeter");

            optionModuleDictionary = new Dictionary<string, OptionModuleServiceItem>()
            {
                { "IInstTemperature1", new OptionModuleServiceItem("IInstTemperature", 0) },
                { "IInstTemperature2", new OptionModuleServiceItem("IInstTemperature", 1) },
                { "IInstTemperature3", new OptionModuleServiceItem("IInstTemperature", 2) },
                { "IInstTemperature4", new OptionModuleServiceItem("IInstTemperature", 3) },
                { "IAvgTemperature1", new OptionModuleServiceItem("IAvgTemperature", 0) },
                { "IAvgTemperature2", new OptionModuleServiceItem("IAvgTemperature", 1) },
                { "IAvgTemperature3", new OptionModuleServiceItem("IAvgTemperature", 2) },
                { "IAvgTemperature4", new OptionModuleServiceItem("IAvgTemperature", 3) },
                { "IAnalogInputAbsVal1", new OptionModuleServiceItem("IAnalogInputAbsVal", 0) },
                { "IAnalogInputAbsVal2", new OptionModuleServiceItem("IAnalogInputAbsVal", 1) },
                { "IAnalogInputAbsVal3", new OptionModuleServiceItem("IAnalogInputAbsVal", 2) },
                { "IAnalogInputAbsVal4", new OptionModuleServiceItem("IAnalogInputAbsVal", 3) },
                { "IAnalogInputAbsVal5", new OptionModuleServiceItem("IAnalogInputAbsVal", 4) },
                { "IAnalogInputAbsVal6", new OptionModuleServiceItem("IAnalogInputAbsVal", 5) },
                { "IAnalogInputAbsVal7", new OptionModuleServiceItem("IAnalogInputAbsVal", 6) },
                { "IAnalogInputAbsVal8", new OptionModuleServiceItem("IAnalogInputAbsVal", 7) },
                { "IAnalogInputAbsValAvg1", new OptionModuleServiceItem("IAnalogInputAbsValAvg", 0) },
                { "IAnalogInputAbsValAvg2", new OptionModuleServiceItem("IAnalogInputAbsValAvg", 1) },
                { "IAnalogInputAbsValAvg3", new OptionModuleServiceItem("IAnalogInputAbsValAvg", 2) },
                { "IAnalogInputAbsValAvg4", new OptionModuleServiceItem("IAnalogInputAbsValAvg", 3) },
                { "IAnalogInputAbsValAvg5", new OptionModuleServiceItem("IAnalogInputAbsValAvg", 4) },
                { "IAnalogInputAbsValAvg6", new OptionModuleServiceItem("IAnalogInputAbsValAvg", 5) },
                { "IAnalogInputAbsValAvg7", new OptionModuleServiceItem("IAnalogInputAbsValAvg", 6) },
                { "IAnalogInputAbsValAvg8", new OptionModuleServiceItem("IAnalogInputAbsValAvg", 7) },
                { "IPartialMeter1", new OptionModuleServiceItem("IPartialMeter", 0) },
                { "IPartialMeter2", new OptionModuleServiceItem("IPartialMeter", 1) },
                { "IPartialMeter3", new OptionModuleServiceItem("IPartialMeter", 2) },
                { "IPartialMeter4", new OptionModuleServiceItem("IPartialMeter", 3) },
                { "IPartialMeter5", new OptionModuleServiceItem("IPartialMeter", 4) },
                { "IPartialMeter6", new OptionModuleServiceItem("IPartialMeter", 5) },
                { "IPartialMeter7", new OptionModuleServiceItem("IPartialMeter", 6) },
                { "IPartialMeter8", new OptionModuleServiceItem("IPartialMeter", 7) },
                { "IPartialMeter9", new OptionModuleServiceItem("IPartialMeter", 8) },
                { "IPartialMeter10", new OptionModuleServiceItem("IPartialMeter", 9) }
            };
        }

        /// <summary>
        /// Does nothing here; the section's content comes from ReadServiceForced.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
        }

        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult cmd_result;
            ushort[] data;
            bool isError = false;
            ProtocolModBus.ProtocolModBus protocol = base.Protocol as ProtocolModBus.ProtocolModBus;
            var alarmSection = m_serviceValue as CSectionContentAlarmsB30;
            double jbusVersion = 0.0;

            // The JBUS version found here is used for naming and is also stored on each alarm.
            IList<String> availableAlarmNames = GetAlarmNames(out jbusVersion);
            
            // A fresh list, so a repeat read replaces earlier alarms. If a read fails midway, the
            // alarms decoded before the failure stay in the section.
            alarmSection.Alarms = new List<CAlarmB30>();
            // The first block is at m_Address; each later one is m_OccurencesOffset further on.
            ushort OccurenceAddress = m_Address;

            for (int i = 0; i < m_NumberofAlarms; i++)
            {
                // The decoding below indexes words 0 to 20, so m_Length must be at least 21 for a
                // non-null buffer.
                data = protocol.ReadOperation(OccurenceAddress, m_Length);
                if (data != null)
                {
                    // Queries the connected option modules again for every alarm.
                    var optionModuleList = GetOptionModulesList();                  
                    var alarm = GetAnalogAlarmInstance();

                    UpdateAlarmName(jbusVersion, availableAlarmNames, i, alarm);
                    alarm.JbusVersion = jbusVersion;

                    // A raw 0 means YES and any other value means NO. The write path stores YES as
                    // 0 and anything else as 1.
                    alarm.Status = (data[0] == 0) ? YesNoStatus.YES : YesNoStatus.NO;
                    alarm.Criticality = GetCriticality(data[1]);
                    alarm.AcknowledgementMethod = GetAcknowledgementMethod(data[2]); 
                    alarm.InputAcknowledgement = GetInputForAcknowlegement(data[3]);
                    alarm.OutputReport = GetOutputForReport(data[4]);
                    // Words 5 and 6 together form the service id, which is looked up by name.
                    int serviceId = (new TwoWordsModBusValue(data[5], data[6])).IntValue;
                    string serviceName = ServiceIdDictionary.GetInstance().GetNameFromId(serviceId);
                    // Option-module services get the one-based instance as a suffix. For example,
                    // id IInstTemperature with data[7] = 2 gives "IInstTemperature3".
                    if (optionModuleServices.Contains(serviceName))
                        alarm.ServiceID = string.Format("{0}{1}", serviceName, data[7] + 1);
                    else
                        alarm.ServiceID = serviceName;
                    alarm.OptionModuleServices = optionModuleList;
                    alarm.InstanceIndex = data[7];
                    alarm.InstanceType = data[8];
                    alarm.VariableDataAccess = GetVariableDataAccess(data[9]);

                    // Words 10 to 13 hold the signed high threshold and words 14 to 17 the low
                    // threshold; arr is reused for both.
                    ushort[] arr = new ushort[4];
                    Array.Copy(data, 10, arr, 0, 4);
                    alarm.HighThreshold = DirisValueCommonUtilityFunctions.GetSignedValueFromFourWords(arr);

                    Array.Copy(data, 14, arr, 0, 4);
                    alarm.LowThreshold = DirisValueCommonUtilityFunctions.GetSignedValueFromFourWords(arr);

                    // The hysteresis is stored in tenths, so a raw 25 becomes 2.5.
                    alarm.Hysteresis = data[18] / 10.0;
                    alarm.StartupDelay = data[19];
                    alarm.DropoutDelay = data[20];

                    // Both lists are read from the device for each alarm.
                    alarm.AvailableInputList = GetAvailableInputsForAcknowlegement(Cfg, protocol);
                    alarm.AvailableOutputList = GetAvailableOutputForReport(Cfg, protocol);
                    alarm.NoOfDeviceInput = m_NoOfDeviceInput;
                    alarm.NoOfDeviceOutput = m_NoOfDeviceOutput;
                    alarmSection.Alarms.Add(alarm);                    
                }
                else
                {
                    // A null read stops the loop; no later occurrence is tried.
                    isError = true;
                    break;
                }

                OccurenceAddress += m_OccurencesOffset;                
            }

            if (!isError)
            {
                cmd_result = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
            }
            else
            {
                // Any failed block read turns the whole command into READ_INVALID_DATA.
                cmd_result = new CmdResult(s_dev_name, Cfg.ServiceName, (int)ErrorCodeEnum.READ_INVALID_DATA, string.Format("Unable to read the data"));
            }

            return cmd_result;
        }

        /// <summary>
        /// Builds the service names an alarm may select. It starts with IPartialMeter1 to
        /// IPartialMeterN, where N is m_NoOfDeviceInput, then adds names for each connected module
        /// by its position i. For example, with N = 2 and modules [E51_4IO, analog acquisition] the
        /// list is IPartialMeter1 to 4, then IAnalogInputAbsVal3, IAnalogInputAbsVal4,
        /// IAnalogInputAbsValAvg3 and IAnalogInputAbsValAvg4.
        /// </summary>
        protected virtual List<string> GetOptionModulesList()
        {
            List<string> optionModuleList = new List<string>();
            var list = DirisValueCommonUtilityFunctions.GetOptionModulesConnectedOnNM(Cfg, Protocol);
            
            for (int j = 1; j <= m_NoOfDeviceInput; j++)
            {
                optionModuleList.Add(string.Format("{0}{1}", "IPartialMeter", j));
            }


            int i = 0;
            foreach (var moduleType in list)
            {
                switch (moduleType)
                {
                    case OptionModuleType.DE_TYPE_ANALOG_ACQUISITION:// 2:
                        // Each analog module at position i offers inputs 2i+1 and 2i+2.
                        optionModuleList.Add(string.Format("{0}{1}", "IAnalogInputAbsVal", i * 2 + 1));
                        optionModuleList.Add(string.Format("{0}{1}", "IAnalogInputAbsVal", i * 2 + 2));
                        optionModuleList.Add(string.Format("{0}{1}", "IAnalogInputAbsValAvg", i * 2 + 1));
                        optionModuleList.Add(string.Format("{0}{1}", "IAnalogInputAbsValAvg", i * 2 + 2));
                        break;
                    case OptionModuleType.DE_TYPE_TEMPERATURE:// 3:
                        // Temperature names are fixed 1 to 4 and do not depend on the module's
                        // position.
                        optionModuleList.Add(string.Format("{0}{1}", "IInstTemperature", 1));
                        optionModuleList.Add(string.Format("{0}{1}", "IInstTemperature", 2));
                        optionModuleList.Add(string.Format("{0}{1}", "IInstTemperature", 3));
                        optionModuleList.Add(string.Format("{0}{1}", "IInstTemperature", 4));
                        optionModuleList.Add(string.Format("{0}{1}", "IAvgTemperature", 1));
                        optionModuleList.Add(string.Format("{0}{1}", "IAvgTemperature", 2));
                        optionModuleList.Add(string.Format("{0}{1}", "IAvgTemperature", 3));
                        optionModuleList.Add(string.Format("{0}{1}", "IAvgTemperature", 4));
                        break;

                    case OptionModuleType.DE_TYPE_E51_4IO:// 1:
                        // These numbers continue after the device's own N partial meters.
                        optionModuleList.Add(string.Format("{0}{1}", "IPartialMeter", (i * 2 + 1) + m_NoOfDeviceInput));
                        optionModuleList.Add(string.Format("{0}{1}", "IPartialMeter", (i * 2 + 2) + m_NoOfDeviceInput));
                        break;
                }
                // The position counts every module, including types with no case here.
                i++;
            }

            return optionModuleList;
        }

        /// <summary>
        /// Factory for each decoded alarm; subclasses can return a derived type.
        /// </summary>
        protected virtual CAnalogAlarmB30 GetAnalogAlarmInstance()
        {
            return new CAnalogAlarmB30();
        }

        /// <summary>
        /// Maps raw 0, 1 and 2 to instantaneous, average and maximum; any other value falls back to
        /// instantaneous.
        /// </summary>
        private VariableDataAccess GetVariableDataAccess(ushort value)
        {
            VariableDataAccess res = VariableDataAccess.INSTANTENNOUS_VALUE;
            switch (value)
            {
                case 0:
                    res = VariableDataAccess.INSTANTENNOUS_VALUE;
                    break;
                case 1:
                    res = VariableDataAccess.AVARAGE_VALUE;
                    break;
                case 2:
                    res = VariableDataAccess.MAXIMUM_VALUE;
                    break;
            }
            return res;
        }

        /// <summary>
        /// Writes one alarm block per alarm, at most m_NumberofAlarms. Each block is unlocked,
        /// written, named and saved in that order, and any failed step skips the rest for that
        /// alarm. The result returned is the first failed alarm's, else the last alarm's.
        /// </summary>
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            // Stays null when the alarm list is empty, so that case returns null.
            ICmdResult cmd_result = null;
            ushort[] data, temp;

            ProtocolModBus.ProtocolModBus protocolMB = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg srv = service as ServiceModBusCfg;

            // A value of any other type returns INVALID_VALUE without touching the device.
            CSectionContentAlarmsB30 cvalue = value as CSectionContentAlarmsB30;
            if (cvalue != null)
            {
                // The buffer is reused across alarms. When ServiceID is empty, registers 5-7 are
                // written as zeros.
                data = new ushort[21];
                int i = 0;
                ICmdResult failed_result = null;

                var alarms = cvalue.Alarms;
                // Read once and used for every alarm name write.
                var jbusVersion = DirisValueCommonUtilityFunctions.GetJBUSVesrionInRawValue(Cfg, Protocol);

                // Every element must be a CAnalogAlarmB30, or the foreach cast throws.
                foreach (CAnalogAlarmB30 alarm in alarms)
                {
                    cmd_result = UnlockRegister(s_dev_name, service, value, protocol);
                    if (cmd_result != null && cmd_result.Success)
                    {
                        data[0] = (ushort)((alarm.Status == YesNoStatus.YES) ? 0 : 1);
                        data[1] = SetCriticality(alarm.Criticality);
                        data[2] = SetAcknowledgementMethod(alarm.AcknowledgementMethod);
                        data[3] = SetInputForAcknowlegement(alarm.InputAcknowledgement);
                        data[4] = SetOutputForReport(alarm.OutputReport);

                        // A suffixed option-module name is split into its base service and stored
                        // instance index. For example, "IAnalogInputAbsVal5" gives
                        // IAnalogInputAbsVal and data[7] = 4. Any other name is looked up as-is
                        // and keeps alarm.InstanceIndex.
                        if (!string.IsNullOrEmpty(alarm.ServiceID))
                        {
                            OptionModuleServiceItem temp0;
                            int serviceId;
                            if (optionModuleDictionary.Keys.Contains(alarm.ServiceID))
                            {
                                temp0 = optionModuleDictionary[alarm.ServiceID];
                                serviceId = ServiceIdDictionary.GetInstance().GetIdFromName(temp0.ServiceName);
                                data[7] = temp0.InstanceIndex;
                            }
                            else
                            {
                                temp0 = null;
                                serviceId = ServiceIdDictionary.GetInstance().GetIdFromName(alarm.ServiceID);
                                data[7] = (ushort)alarm.InstanceIndex;
                            }

                            // Splits the service id into the two words that the read side
                            // recombines.
                            temp = DirisValueCommonUtilityFunctions.GetWordsFromTwoWordsValue(serviceId);
                            data[5] = temp[0];
                            data[6] = temp[1];
                        }
                        else
                        {
                            data[5] = 0; data[6] = 0; data[7] = 0;
                        }
                        data[8] = (ushort)alarm.InstanceType;
                        data[9] = SetVariableDataAccess(alarm.VariableDataAccess);

                        temp = DirisValueCommonUtilityFunctions.GetFourWordsFromSignedValue(alarm.HighThreshold);
                        data[10] = temp[0];
                        data[11] = temp[1];
                        data[12] = temp[2];
                        data[13] = temp[3];

                        temp = DirisValueCommonUtilityFunctions.GetFourWordsFromSignedValue(alarm.LowThreshold);
                        data[14] = temp[0];
                        data[15] = temp[1];
                        data[16] = temp[2];
                        data[17] = temp[3];

                        // Rounded to tenths to match the read side's division by 10. For example,
                        // 2.53 becomes 25.
                        data[18] = (ushort)Math.Round(alarm.Hysteresis * 10);
                        data[19] = (ushort)alarm.StartupDelay;
                        data[20] = (ushort)alarm.DropoutDelay;

                        // Block i goes at m_Address + i * offset. With offset 30 and i = 2, that
                        // is m_Address + 60; the ushort cast wraps on overflow.
                        cmd_result = protocolMB.Write(s_dev_name, srv, (ushort)(m_Address + (i * m_OccurencesOffset)), data);
                        if (cmd_result != null && cmd_result.Success)
                        {
                            // The name is written to its own region, one m_LengthName32Byte slot
                            // per alarm.
                            cmd_result = WriteAlarmName(s_dev_name, alarm.Name, (ushort)(m_AddressName32Byte + (i * m_LengthName32Byte)), jbusVersion, protocolMB, srv);
                            if (cmd_result != null && cmd_result.Success)
                                cmd_result = SaveRegister(s_dev_name, service, value, protocol);
                        }
                    }
                    // Only the first failure is kept. Later alarms are still attempted.
                    if (cmd_result != null && !cmd_result.Success && failed_result == null)
                        failed_result = cmd_result;

                    // Alarms beyond m_NumberofAlarms are ignored. When m_NumberofAlarms is 0 this
                    // test never matches, so every alarm is written.
                    if (++i == m_NumberofAlarms)
                    {
                        break;
                    }
                }
                if (failed_result != null)
                    cmd_result = failed_result;
            }
            else
            {
                cmd_result = new CmdResult(s_dev_name, service.ServiceName, (int)ErrorCodeEnum.INVALID_VALUE);
            }

            return cmd_result;
        }

        /// <summary>
        /// Inverse of GetVariableDataAccess; any unlisted enum value writes 0.
        /// </summary>
        private ushort SetVariableDataAccess(VariableDataAccess data)
        {
            ushort res = 0;
            switch (data)
            {
                case VariableDataAccess.INSTANTENNOUS_VALUE:
                    res = 0;
                    break;
                case VariableDataAccess.AVARAGE_VALUE:
                    res = 1;
                    break;
                case VariableDataAccess.MAXIMUM_VALUE:
                    res = 2;
                    break;
            }
            return res;
        }
    }
}
