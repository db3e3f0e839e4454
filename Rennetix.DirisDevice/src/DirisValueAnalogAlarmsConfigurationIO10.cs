/*
 * Reads and writes a device's analog alarm configuration over ModBus, using one fixed-layout
 * register block per alarm. ReadServiceForced walks m_NumberofAlarms blocks starting at m_Address,
 * stepping by the OccurencesOffset read from XML. It decodes each block into a CAnalogAlarmB30
 * inside the shared m_serviceValue. WriteServiceForced encodes alarms back into the same layout,
 * running an unlock, write and save sequence per block. Option-module services are stored on the
 * device as a base service id plus an instance word, and appear to callers as a suffixed name such
 * as ITotalMeter3; the two tables built in the constructor convert between these forms.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Rennetix.DCSDataAccessLayer;
using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;

namespace Rennetix.DirisDevice
{
    public class DirisValueAnalogAlarmsConfigurationIO10 : DirisValueAlarmsConfigurationB30
    {
        /// <summary>
        /// XML attribute naming the register distance between consecutive alarm blocks.
        /// </summary>
        protected const string XML_ATTR_OCCURENCESOFFSET = "OccurencesOffset";
        /// <summary>
        /// Address step from one alarm block to the next. It stays 0 when the attribute is absent,
        /// which puts every alarm at m_Address.
        /// </summary>
        protected UInt16 m_OccurencesOffset;

        /// <summary>
        /// Base service names whose decoded ids get a one-based instance suffix in
        /// ReadServiceForced.
        /// </summary>
        private List<string> optionModuleServices;
        /// <summary>
        /// Maps each suffixed name shown to callers back to its base service name and zero-based
        /// instance index, for use by WriteServiceForced.
        /// </summary>
        protected Dictionary<string, OptionModuleServiceItem> optionModuleDictionary;

        public DirisValueAnalogAlarmsConfigurationIO10(XElement xml_node_param)
            : base(xml_node_param)
        {
            if (xml_node_param != null)
            {
                XAttribute attr = xml_node_param.Attribute(XML_ATTR_OCCURENCESOFFSET);
                if (attr != null)
                {
                    // A value that does not parse as UInt16 (negative, above 65535 or non-numeric)
                    // sets the offset to 0.
                    UInt16.TryParse(attr.Value, out m_OccurencesOffset);
                }
            }

            m_protoValue = new ModBusValueList();
            // ReadServiceForced casts m_serviceValue back to CSectionContentAlarmsB30, so it must
            // keep this type.
            m_serviceValue = new CSectionContentAlarmsB30();

            this.optionModuleServices = new List<string>();
            this.optionModuleServices.Add("IPartialMeter");
            this.optionModuleServices.Add("ITotalMeter");

            this.optionModuleDictionary = new Dictionary<string, OptionModuleServiceItem>();
            // Keys match the names ReadServiceForced builds from a base name and the instance word
            // plus one, so "IPartialMeter1" pairs with instance 0.
            this.optionModuleDictionary.Add("IPartialMeter1", new OptionModuleServiceItem("IPartialMeter", 0));
            this.optionModuleDictionary.Add("IPartialMeter2", new OptionModuleServiceItem("IPartialMeter", 1));
            this.optionModuleDictionary.Add("IPartialMeter3", new OptionModuleServiceItem("IPartialMeter", 2));
            this.optionModuleDictionary.Add("IPartialMeter4", new OptionModuleServiceItem("IPartialMeter", 3));
            this.optionModuleDictionary.Add("ITotalMeter1", new OptionModuleServiceItem("ITotalMeter", 0));
            this.optionModuleDictionary.Add("ITotalMeter2", new OptionModuleServiceItem("ITotalMeter", 1));
            this.optionModuleDictionary.Add("ITotalMeter3", new OptionModuleServiceItem("ITotalMeter", 2));
            this.optionModuleDictionary.Add("ITotalMeter4", new OptionModuleServiceItem("ITotalMeter", 3));
            // IStatusTripCount is not in the base-name list, so a read keeps its name unchanged,
            // while a write sends it with instance index 0.
            this.optionModuleDictionary.Add("IStatusTripCount", new OptionModuleServiceItem("IStatusTripCount", 0));


        }

        protected override void UpdateServiceValue(object cacheParam = null)
        {

        }

        /// <summary>
        /// Rebuilds cfg.Alarms from scratch, reading one block per alarm. The first failed read
        /// stops the loop and returns CMD_UNKNOWN_ERROR, leaving the alarms read so far in the
        /// list.
        /// </summary>
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult cmdResult;

            // Initialization of read function
            UInt16[] uiData;
            bool bHasErrorRead = false;
            // Protocol must be a ProtocolModBus; otherwise protocol is null and the first
            // ReadOperation call throws NullReferenceException.
            ProtocolModBus.ProtocolModBus protocol = Protocol as ProtocolModBus.ProtocolModBus;
            CSectionContentAlarmsB30 cfg = m_serviceValue as CSectionContentAlarmsB30;

            double jbusVersion = 0;
            cfg.Alarms = new List<CAlarmB30>();

            // Starts at m_Address and grows by m_OccurencesOffset per alarm: with address 1000 and
            // offset 40, blocks are read at 1000, 1040 and 1080.
            UInt16 uiRegAddress = m_Address;
            for (int i = 0; i < m_NumberofAlarms; i++)
            {
                // Start by reading the first word of data
                uiData = protocol.ReadOperation(uiRegAddress, m_Length);
                // The decoding below indexes words 0 to 32, so m_Length must be at least 33.
                if (uiData != null)
                {
                    // Get available optionModuleServices for the current instance
                    List<string> optionModuleServices = GetServicesList();

                    CAnalogAlarmB30 alarm = GetAnalogAlarmInstance();

                    // Update alarm name with JBus
                    UpdateAlarmName(alarm);

                    alarm.JbusVersion = jbusVersion;

					// A raw 0 reads as Yes, and any other value reads as No.
					alarm.Status = (uiData[0] == 0) ? YesNoStatus.Yes : YesNoStatus.No;  // Warning: inverse logic !
                    alarm.Criticality = GetCriticality(uiData[1]);
                    alarm.AcknowledgementMethod = GetAcknowledgementMethod(uiData[2]);
                    alarm.InputAcknowledgement = GetInputForAcknowlegement(uiData[3]);
                    alarm.OutputReport = GetOutputForReport(uiData[4]);
                    // Words 5 and 6 combine into one service id, which the ServiceIdDictionary
                    // singleton turns into a name.
                    int serviceId = new TwoWordsModBusValue(uiData[5], uiData[6]).IntValue;
                    string serviceName = ServiceIdDictionary.GetInstance().GetNameFromId(serviceId);
                    // A base option-module name gets the instance word appended one-based:
                    // "ITotalMeter" with word 7 = 2 becomes "ITotalMeter3". optionModuleDictionary
                    // maps that key back to ("ITotalMeter", 2) on write.
                    if (this.optionModuleServices.Contains(serviceName))
                        alarm.ServiceID = String.Format("{0}{1}", serviceName, uiData[7] + 1);
                    else
                        alarm.ServiceID = serviceName;
                    alarm.OptionModuleServices = optionModuleServices;
                    alarm.InstanceIndex = uiData[7]; // In diris a1, instance index = 0 starts with I1 => +1 to get corresponding instance.				
                    alarm.InstanceType = uiData[8];
                    alarm.VariableDataAccess = GetVariableDataAccess(uiData[9]);
                    // Thresholds are signed two-word integers widened to Int64; WriteServiceForced
                    // casts them back to Int32.
                    alarm.HighThreshold = (Int64)new TwoWordsModBusValue(uiData[10], uiData[11]).IntValue;
                    alarm.LowThreshold = (Int64)new TwoWordsModBusValue(uiData[12], uiData[13]).IntValue;
                    // Hysteresis is stored in tenths, so a raw 25 reads as 2.5.
                    alarm.Hysteresis = uiData[14] / 10.0;
                    alarm.StartupDelay = (double)uiData[15];
                    alarm.DropoutDelay = (double)uiData[16];

                    // Words 17 to 32 hold the name as 16 words. WriteServiceForced produces them
                    // with GetWordsReverseValueFromString.
                    UInt16[] uiAlarmName = new UInt16[16];
                    Array.Copy(uiData, 17, uiAlarmName, 0, 16);
                    alarm.Name = DirisValueCommonUtilityFunctions.GetStringFromWordsReverseValue(uiAlarmName);

                    // Each alarm carries the selectable inputs and outputs and the device's input
                    // and output counts.
                    alarm.AvailableInputList = GetAvailableInputs();
                    alarm.AvailableOutputList = GetAvailableOutput();
                    alarm.NoOfDeviceInput = m_NoOfDeviceInput;
                    alarm.NoOfDeviceOutput = m_NoOfDeviceOutput;

                    cfg.Alarms.Add(alarm);
                }
                else
                {
                    bHasErrorRead = true;
                    break;
                }

                //Increment address and jump
                uiRegAddress += m_OccurencesOffset;
            }

            if (!bHasErrorRead)
            {
                cmdResult = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
            }
            else
            {
                cmdResult = new CmdResult(s_dev_name, Cfg.ServiceName, ECmdStatus.CMD_UNKNOWN_ERROR, String.Format("Unable to read the data"));
            }

            return cmdResult;
        }

        /// <summary>
        /// Suffixed option-module names handed to each alarm as its OptionModuleServices. A new
        /// list is built per call, so alarms do not share one list. Being virtual, a subclass can
        /// supply a different set.
        /// </summary>
        protected virtual List<string> GetServicesList()
        {
            List<string> optionModuleServices = new List<string>();
            optionModuleServices.Add("IPartialMeter1");
            optionModuleServices.Add("IPartialMeter2");
            optionModuleServices.Add("IPartialMeter3");
            optionModuleServices.Add("IPartialMeter4");
            optionModuleServices.Add("ITotalMeter1");
            optionModuleServices.Add("ITotalMeter2");
            optionModuleServices.Add("ITotalMeter3");
            optionModuleServices.Add("ITotalMeter4");
            optionModuleServices.Add("IStatusTripCount");
            return optionModuleServices;
        }

        /// <summary>
        /// Virtual factory that lets a subclass have ReadServiceForced fill a type derived from
        /// CAnalogAlarmB30.
        /// </summary>
        protected virtual CAnalogAlarmB30 GetAnalogAlarmInstance()
        {
            return new CAnalogAlarmB30();
        }

        /// <summary>
        /// Maps register values 0, 1 and 2 to None, SetPointUpper and SetPointLower; any other
        /// value falls back to None.
        /// </summary>
        private VariableDataAccess GetVariableDataAccess(UInt16 value)
        {
            VariableDataAccess variableDataAccess = VariableDataAccess.None;
            switch (value)
            {
                case 0:
                    variableDataAccess = VariableDataAccess.None;
                    break;
                case 1:
                    variableDataAccess = VariableDataAccess.SetPointUpper;
                    break;
                case 2:
                    variableDataAccess = VariableDataAccess.SetPointLower;
                    break;
                default:
                    break;
            }

            return variableDataAccess;
        }

        /// <summary>
        /// Writes the alarms in list order to consecutive blocks: the first alarm goes to
        /// m_Address, the next to m_Address plus m_OccurencesOffset, and so on. The first failed
        /// alarm's result is returned, else the last alarm's. An empty Alarms list returns null.
        /// </summary>
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult iCmdRes = null;

            ProtocolModBus.ProtocolModBus pMB = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg tmpCfg = service as ServiceModBusCfg;

            // Writing process by block for DirisA10/A20
            // 1) Read the register to unlock it
            // 2) Set value of register
            // 3) Write in registers
            // 4) Save memory if write success
            CSectionContentAlarmsB30 serviceValue = value as CSectionContentAlarmsB30;
            if (serviceValue != null)
            {
                // The buffer is reused across alarms. When an alarm has no ServiceID, words 5 to 7
                // are written as zeros.
                UInt16[] uiData = new UInt16[33];
                // Counts the alarms processed, both for the block address and for the
                // m_NumberofAlarms limit. It also advances when unlocking fails, so each alarm
                // keeps its own slot.
                int iWriteArrayStep = 0;
                // Holds the first failure so that later successes cannot hide it.
                ICmdResult failedResult = null;
                // The foreach casts each element to CAnalogAlarmB30, so an element of any other
                // type throws InvalidCastException.
                foreach (CAnalogAlarmB30 alarm in serviceValue.Alarms)
                {
                    // Each block is unlocked separately before it is written.
                    iCmdRes = UnlockRegister(s_dev_name, service, value, protocol);
                    if (iCmdRes != null && iCmdRes.Success)
                    {
                        uiData[0] = (UInt16)((alarm.Status == YesNoStatus.Yes) ? 0 : 1);   // Warning: Inverse logic !
                        uiData[1] = SetCriticality(alarm.Criticality);
                        uiData[2] = SetAcknowledgementMethod(alarm.AcknowledgementMethod);
                        uiData[3] = SetInputForAcknowlegement(alarm.InputAcknowledgement);
                        uiData[4] = SetOutputForReport(alarm.OutputReport);
                        if (!String.IsNullOrEmpty(alarm.ServiceID))
                        {
                            int serviceId;
                            // Suffixed option-module names are written as their base service id
                            // and the instance index they stand for; other names keep the alarm's
                            // own instance index.
                            if (optionModuleDictionary.Keys.Contains(alarm.ServiceID))
                            {
                                // "ITotalMeter3", for example, yields the id of "ITotalMeter" and
                                // instance word 2, undoing the suffix added on read.
                                OptionModuleServiceItem optionItem = optionModuleDictionary[alarm.ServiceID];
                                serviceId = ServiceIdDictionary.GetInstance().GetIdFromName(optionItem.ServiceName);
                                uiData[7] = optionItem.InstanceIndex;
                            }
                            else
                            {
                                serviceId = ServiceIdDictionary.GetInstance().GetIdFromName(alarm.ServiceID);
                                uiData[7] = (UInt16)alarm.InstanceIndex;
                            }

                            // The id is split into words 5 and 6, the pair ReadServiceForced joins
                            // with TwoWordsModBusValue.
                            UInt16[] idWords = DirisValueCommonUtilityFunctions.GetWordsFromTwoWordsValue(serviceId);
                            uiData[5] = idWords[0];
                            uiData[6] = idWords[1];
                        }
                        else
                        {
                            uiData[5] = 0; uiData[6] = 0; uiData[7] = 0;
                        }
                        uiData[8] = (UInt16)alarm.InstanceType;
                        uiData[9] = SetVariableDataAccess(alarm.VariableDataAccess);
                        // Each Int64 threshold is cast to Int32 before being split into two words.
                        UInt16[] uiThresholds = DirisValueCommonUtilityFunctions.GetWordsFromTwoWordsValue((Int32)(alarm.HighThreshold));
                        uiData[10] = uiThresholds[0];
                        uiData[11] = uiThresholds[1];
                        uiThresholds = DirisValueCommonUtilityFunctions.GetWordsFromTwoWordsValue((Int32)(alarm.LowThreshold));
                        uiData[12] = uiThresholds[0];
                        uiData[13] = uiThresholds[1];
                        // The value is stored in tenths and truncated, so 2.57 becomes 25 and
                        // reads back as 2.5.
                        uiData[14] = (UInt16)(alarm.Hysteresis * 10.0);
                        // Both delays are cast to whole UInt16 values, dropping any fraction.
                        uiData[15] = (UInt16)(alarm.StartupDelay);
                        uiData[16] = (UInt16)(alarm.DropoutDelay);

                        // The name always takes 16 words, placed at 17 to 32 to match the read
                        // layout.
                        UInt16[] uiNameWords = DirisValueCommonUtilityFunctions.GetWordsReverseValueFromString(alarm.Name, 16);
                        uiData[17] = uiNameWords[0];
                        uiData[18] = uiNameWords[1];
                        uiData[19] = uiNameWords[2];
                        uiData[20] = uiNameWords[3];
                        uiData[21] = uiNameWords[4];
                        uiData[22] = uiNameWords[5];
                        uiData[23] = uiNameWords[6];
                        uiData[24] = uiNameWords[7];
                        uiData[25] = uiNameWords[8];
                        uiData[26] = uiNameWords[9];
                        uiData[27] = uiNameWords[10];
                        uiData[28] = uiNameWords[11];
                        uiData[29] = uiNameWords[12];
                        uiData[30] = uiNameWords[13];
                        uiData[31] = uiNameWords[14];
                        uiData[32] = uiNameWords[15];

                        // Alarm n, counting from 0, goes to m_Address + n × m_OccurencesOffset,
                        // the same addresses the read visits; with offset 40, the third alarm
                        // lands at m_Address + 80.
                        iCmdRes = pMB.Write(s_dev_name, tmpCfg, (UInt16)(m_Address + iWriteArrayStep * m_OccurencesOffset), uiData);

                        // Memory is saved only after a successful write, and the save result
                        // replaces the write result.
                        if (iCmdRes != null && iCmdRes.Success)
                            iCmdRes = SaveRegister(s_dev_name, service, value, protocol);
                    }
                    if (failedResult == null && iCmdRes != null && !iCmdRes.Success)
                    {
                        failedResult = iCmdRes;
                    }

                    iWriteArrayStep++;

                    // Alarms beyond m_NumberofAlarms in the list are not written.
                    if (iWriteArrayStep == m_NumberofAlarms)
                    {
                        break;
                    }
                }
                if (failedResult != null)
                {
                    iCmdRes = failedResult;
                }
            }
            else
            {
                // A value of the wrong type is rejected without touching the device.
                iCmdRes = new CmdResult(s_dev_name, tmpCfg.ServiceName, ECmdStatus.CMD_WRONG_VALUE);
            }

            return iCmdRes;
        }

        /// <summary>
        /// Inverse of GetVariableDataAccess; an unknown enum value writes 0, the same as None.
        /// </summary>
        private ushort SetVariableDataAccess(VariableDataAccess data)
        {
            ushort value = 0;
            switch (data)
            {
                case VariableDataAccess.None:
                    value = 0;
                    break;
                case VariableDataAccess.SetPointUpper:
                    value = 1;
                    break;
                case VariableDataAccess.SetPointLower:
                    value = 2;
                    break;
                default:
                    break;
            }
            return value;
        }

        /// <summary>
        /// Input choices offered to each alarm: 255 maps to Inputs.None and 0 to 3 map to I1 to I4.
        /// Each EnumStringId is the prefix plus the enum name.
        /// </summary>
        protected virtual IList<EnumValue> GetAvailableInputs()
        {
            List<EnumValue> inputs = new List<EnumValue>();
            inputs.Add(new EnumValue() { Value = 255, EnumStringId = m_InputEnumToStringIdPrefix + Inputs.None.ToString() });
            inputs.Add(new EnumValue() { Value = 0, EnumStringId = m_InputEnumToStringIdPrefix + Inputs.I1.ToString() });
            inputs.Add(new EnumValue() { Value = 1, EnumStringId = m_InputEnumToStringIdPrefix + Inputs.I2.ToString() });
            inputs.Add(new EnumValue() { Value = 2, EnumStringId = m_InputEnumToStringIdPrefix + Inputs.I3.ToString() });
            inputs.Add(new EnumValue() { Value = 3, EnumStringId = m_InputEnumToStringIdPrefix + Inputs.I4.ToString() });
            return inputs;
        }

        /// <summary>
        /// Output choices: 8 maps to Outputs.None, and 0 and 1 map to O1 and O2.
        /// </summary>
        protected virtual IList<EnumValue> GetAvailableOutput()
        {
            List<EnumValue> outputs = new List<EnumValue>();
            outputs.Add(new EnumValue() { Value = 8, EnumStringId = m_OutputEnumToStringIdPrefix + Outputs.None.ToString() });
            outputs.Add(new EnumValue() { Value = 0, EnumStringId = m_OutputEnumToStringIdPrefix + Outputs.O1.ToString() });
            outputs.Add(new EnumValue() { Value = 1, EnumStringId = m_OutputEnumToStringIdPrefix + Outputs.O2.ToString() });

            return outputs;
        }

        /// <summary>
        /// Records that the Name property needs at least m_Name32ByteJBusVersion and is supported.
        /// An existing entry is overwritten rather than added again, because Dictionary.Add throws
        /// on a duplicate key.
        /// </summary>
        protected void UpdateAlarmName(CAlarmB30 alarm)
        {
            bool bAlarmNameSupported = true;  // By default supported
            if (alarm.PropertyDependencyDictionary.Keys.Contains("Name"))
            {
                alarm.PropertyDependencyDictionary["Name"] =
                    new CPropertyDependencyItem() { MinJbusVersion = m_Name32ByteJBusVersion, IsSupportedInCurrentVersion = bAlarmNameSupported };
            }
            else
            {
                alarm.PropertyDependencyDictionary.Add("Name",
                    new CPropertyDependencyItem() { MinJbusVersion = m_Name32ByteJBusVersion, IsSupportedInCurrentVersion = bAlarmNameSupported });
            }
        }
    }
}
