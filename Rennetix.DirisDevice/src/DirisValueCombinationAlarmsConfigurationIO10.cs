/*
 * Reads and writes a configured number of combination alarms on a Modbus device. Each alarm is
 * stored as a block of registers, and the blocks repeat at a configured spacing from a base
 * address. The constructor takes that spacing from the XML node and sets up empty Modbus and
 * alarm-section containers. ReadServiceForced decodes each block into an alarm built by an
 * overridable factory and attaches the selectable input, output and alarm-type lists.
 * WriteServiceForced encodes each alarm back into the same layout and wraps every block write in
 * an unlock before and a save after.
 */
using Rennetix.ProtocolModBus;
using Rennetix.Protocol;
using Rennetix.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Register block layout shared by read and write: word 0 is status, 1 criticality, 2
    /// acknowledgement method, 3 input for acknowledgement, 4 output for report, 5 and 6 the first
    /// alarm type and index, 7 and 8 the second alarm type and index, 9 the combination operation,
    /// and 10 to 25 the 16 words of the name. A block must therefore hold at least 26 words.
    /// </summary>
    public class DirisValueCombinationAlarmsConfigurationIO10 : DirisValueAlarmsConfigurationB30
    {
        protected const string XML_ATTR_OCCURENCESOFFSET = "OccurencesOffset";
        protected const string AlarmTypeString = "AlarmType_";
        /// <summary>
        /// Register distance between consecutive alarm blocks. A missing or unparsable attribute
        /// leaves it 0, because TryParse writes 0 on failure, and every alarm then uses the same
        /// start address.
        /// </summary>
        protected ushort m_OccurencesOffset;
        protected ushort m_ExtendedAlarmTypeJbusVersion;
        

        public DirisValueCombinationAlarmsConfigurationIO10(XElement xml_node_param)
            : base(xml_node_param)
        {
            if (null != xml_node_param)
            {
                XAttribute xattr;
                xattr = xml_node_param.Attribute(XML_ATTR_OCCURENCESOFFSET);
                if (null != xattr)
                {
                    if (false == UInt16.TryParse(xattr.Value, out m_OccurencesOffset))
                    {
                        //parsing failed
                    }
                }
                else
                {

                }
            }
            else
            {

            }
            // These assignments run after the base constructor, so they take precedence over
            // anything it set in these fields.
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CSectionContentAlarmsB30();
        }

        /// <summary>
        /// Empty override: calls through this type change nothing, and the alarm section is filled
        /// only by ReadServiceForced.
        /// </summary>
        protected override void UpdateServiceValue(Object cacheParam = null)
        {
        }
        /// <summary>
        /// Make the reading of the service on the device 
        /// </summary>
        /// <param name="s_dev_name">point to point communication device name single straigth connection between device and MG10</param>      
        /// <param name="param">pointer to memento</param>
        /// <returns>CmdResult</returns>
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult result = null;
            ushort[] values;
            bool isErroHit = false;
            ProtocolModBus.ProtocolModBus ProtocolModBus = base.Protocol as ProtocolModBus.ProtocolModBus;
            CSectionContentAlarmsB30 servcieVal = m_serviceValue as CSectionContentAlarmsB30;
            // A fresh list is created on every read, so alarms from an earlier read are dropped.
            // After a failed read the list keeps only the alarms decoded before the failure.
            servcieVal.Alarms = new List<CAlarmB30>();
            // The address advances by m_OccurencesOffset per alarm. For example, m_Address 100
            // with offset 30 reads blocks at 100, 130 and 160; the ushort addition wraps past
            // 65535.
            ushort startAdd = m_Address;
            double jbusVersion = 0;

            //foreward iteration of alarm
            for (int i = 0; i < m_NumberofAlarms; ++i)
            {
                // One read per alarm. A null reply stops the loop at once, and the whole call
                // reports ErrorAccess.
                values = ProtocolModBus.ReadOperation(startAdd, m_Length, null);
                if (null != values)
                {
                    CCombinationAlarmB30 alarm = GetCombinationAlarmInstance();
                    // Runs before the fields are filled, so each new alarm carries the Name
                    // dependency entry.
                    UpdateAlarmName(alarm);
                    // Raw 0 means YES and any other value means NO; WriteServiceForced writes YES
                    // as 0 and anything else as 1.
                    alarm.Status = 0 == values[0] ? YesNoStatus.YesNoStatus_YES : YesNoStatus.YesNoStatus_NO;
                    alarm.Criticality = GetCriticality(values[1]);
                    alarm.AcknowledgementMethod = GetAcknowledgementMethod(values[2]);
                    alarm.InputAcknowledgement = GetInputForAcknowlegement(values[3]);
                    alarm.OutputReport = GetOutputForReport(values[4]);
                    alarm.Alarm1Type = GetAlarmType(values[5]);
                    alarm.Alarm1Index = values[6];
                    alarm.Alarm2Type = GetAlarmType(values[7]);

                    alarm.Alarm2Index = values[8];
                    // Raw 0 selects OR and any non-zero value selects AND, matching the 0 or 1
                    // that WriteServiceForced writes.
                    alarm.Operation = 0 == values[9] ? EventCombinationMode.EventCombinationMode_OR : EventCombinationMode.EventCombinationMode_AND;
                    UInt16[] buf = new UInt16[16];
                    // Words 10 to 25 carry the name. The copy throws if the reply holds fewer than
                    // 26 words.
                    Array.Copy(values, 10, buf, 0, 16);
                    alarm.Name = DirisValueCommonUtilityFunctions.GetStringFromWordsReverseValue(buf);
                    // Each helper builds a new list per call, so every alarm gets its own lists
                    // and editing one alarm's lists leaves the others unchanged.
                    alarm.AvailableInputList = GetAvailableInputs();
                    alarm.AvailableOutputList = GetAvailableOutput();
                    alarm.NoOfDeviceInput = m_NoOfDeviceInput;
                    alarm.NoOfDeviceOutput = m_NoOfDeviceOutput;
                    alarm.AvailableAlarmTypes = GetAlarmTypes(jbusVersion);
                    servcieVal.Alarms.Add(alarm);
                }
                else
                {
                    isErroHit = true;
                    break;
                }
                startAdd += m_OccurencesOffset;
            }
            if (false == isErroHit)
            {
                result = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
            }
            else
            {
                result = new CmdResult(s_dev_name, Cfg.ServiceName, CmdResult.ResultCode.ErrorAccess,
                                             string.Format("Unable to read the data"));
            }
            return result;
        }

       
        /// <summary>
        /// Returns a new list with Undefined, ANC and ALS in that order. Each string id is the
        /// prefix followed by the enum name, so AlarmType_ANC gets the id
        /// "AlarmType_AlarmType_ANC". The method is virtual so a subclass can offer a different
        /// set.
        /// </summary>
        protected virtual IList<EnumValue> GetAlarmTypes(double jbusVersion)
        {
            IList<EnumValue> availableAlarmTypes = new List<EnumValue>();
            availableAlarmTypes.Add(new EnumValue() { Value = (int)AlarmType.AlarmType_Undefined, EnumStringId = AlarmTypeString + AlarmType.AlarmType_Undefined.ToString() });
            availableAlarmTypes.Add(new EnumValue() { Value = (int)AlarmType.AlarmType_ANC, EnumStringId = AlarmTypeString + AlarmType.AlarmType_ANC.ToString() });
            availableAlarmTypes.Add(new EnumValue() { Value = (int)AlarmType.AlarmType_ALS, EnumStringId = AlarmTypeString + AlarmType.AlarmType_ALS.ToString() });

            return availableAlarmTypes;

        }
        
        /// <summary>
        /// Factory hook used by ReadServiceForced; an override can return a derived alarm, which
        /// the read then fills in the same way.
        /// </summary>
        protected virtual CCombinationAlarmB30 GetCombinationAlarmInstance()
        {
            return new CCombinationAlarmB30();
        }
        /// <summary>
        /// Get the Alarm type
        /// </summary>     
        /// <param name="value">the Alarm type value from the device</param>
        /// <returns>Alarm type based on parameter value</returns>
        private AlarmType GetAlarmType(ushort value)
        {
            // Raw 0 gives Undefined, 1 gives ANC and 2 gives ALS; any other value falls through
            // the switch and also gives Undefined.
            AlarmType alarm = AlarmType.AlarmType_Undefined;
            switch (value)
            {
                case 0:
                    alarm = AlarmType.AlarmType_Undefined;
                    break;
                case 1:
                    alarm = AlarmType.AlarmType_ANC;
                    break;
                case 2:
                    alarm = AlarmType.AlarmType_ALS;
                    break;
            }
            return alarm;
        }
        /// <summary>
        /// Make the writing of the service on the device 
        /// </summary>
        /// <param name="s_dev_name">point to point communication device name single straigth connection between device and MG10</param>     
        /// <param name="service">service configuration object</param>
        /// <param name="value">pointer to CValue</param> 
        /// <param name="protocol">pointer to interface for protocol</param>
        /// <returns>CmdResult</returns>
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {

            ICmdResult result = null;
            ushort[] values;
            ProtocolModBus.ProtocolModBus ProtocolModBus = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg moduleService = service as ServiceModBusCfg;
            // Only a CSectionContentAlarmsB30 is accepted; anything else returns InvalidParameter
            // without touching the device.
            CSectionContentAlarmsB30 servcieVal = value as CSectionContentAlarmsB30;
            if (null != servcieVal)
            {
                // One buffer is reused for every alarm. If m_Length exceeds 26, the words after
                // index 25 are never set and are sent as 0.
                values = new UInt16[m_Length];
                // Counts every alarm processed, including skipped ones, and positions each slot.
                // If m_NumberofAlarms is 0, the equality check below never fires, so every alarm
                // in the list is written.
                int alarmIndex = 0;
                bool isErrorHit = false;
                ICmdResult failedResult = null;
                IList<CAlarmB30> alarms = servcieVal.Alarms;
                double jbusVersion = DirisValueCommonUtilityFunctions.GetJBUSVesrionInRawValue(Cfg, base.Protocol);
                
                // Each element is cast to CCombinationAlarmB30, so an alarm of another type in the
                // list throws InvalidCastException. An empty list runs no iteration, and the
                // method returns null.
                foreach (CCombinationAlarmB30 alarm in alarms)
                {
                    //unlock
                    result = UnlockRegister(s_dev_name, service, value, protocol);
                    // The unlock is repeated before every alarm. If it fails, that alarm is
                    // skipped and its unlock result becomes the failure, but the loop still moves
                    // on to the next slot.
                    if (null != result && result.Success)
                    {
                        values[0] = (ushort)(alarm.Status == YesNoStatus.YesNoStatus_YES ? 0 : 1);
                        values[1] = SetCriticality(alarm.Criticality);
                        values[2] = SetAcknowledgementMethod(alarm.AcknowledgementMethod);
                        values[3] = SetInputForAcknowlegement(alarm.InputAcknowledgement);
                        values[4] = SetOutputForReport(alarm.OutputReport);
                        values[5] = SetAlarmType(alarm.Alarm1Type);
                        values[6] = (ushort)alarm.Alarm1Index;
                        values[7] = SetAlarmType(alarm.Alarm2Type);
                        values[8] = (ushort)alarm.Alarm2Index;
                        values[9] = (ushort)(alarm.Operation == EventCombinationMode.EventCombinationMode_OR ? 0 : 1);

                        // The shared helper turns the name into 16 words, which fill words 10 to
                        // 25.
                        UInt16[] name = DirisValueCommonUtilityFunctions.GetWordsReverseValueFromString(alarm.Name, 16);
                        values[10] = name[0];
                        values[11] = name[1];
                        values[12] = name[2];
                        values[13] = name[3];
                        values[14] = name[4];
                        values[15] = name[5];
                        values[16] = name[6];
                        values[17] = name[7];
                        values[18] = name[8];
                        values[19] = name[9];
                        values[20] = name[10];
                        values[21] = name[11];
                        values[22] = name[12];
                        values[23] = name[13];
                        values[24] = name[14];
                        values[25] = name[15];

                        // The slot address comes from the alarm's position: with m_Address 100 and
                        // offset 30, the third alarm (index 2) is written at 160. The cast
                        // truncates the sum to 16 bits if it passes 65535.
                        result = ProtocolModBus.Write(s_dev_name, moduleService, (ushort)(m_Address + (alarmIndex * m_OccurencesOffset)), values);
                        // The save runs only after a successful write, and its result becomes this
                        // alarm's result.
                        if (null != result && result.Success)
                            result = SaveRegister(s_dev_name, service, value, protocol);

                    }
                    // Only the first failure is kept; later alarms are still written but cannot
                    // replace it.
                    if (false == isErrorHit && (null == result || false == result.Success))
                    {
                        isErrorHit = true;
                        failedResult = result;
                    }
                    // Writes at most m_NumberofAlarms alarms; the first failed result, else the
                    // last alarm's result, is returned.
                    if (++alarmIndex == m_NumberofAlarms)
                        break;
                }
                if (isErrorHit)
                    result = failedResult;

            }
            else
            {
                result = new CmdResult(s_dev_name, moduleService.ServiceName, CmdResult.ResultCode.InvalidParameter, null);
            }

            return result;
        }

        /// <summary>
        /// Set the Alarm type
        /// </summary>     
        /// <param name="alarm">the Alarm type</param>
        /// <returns>ushort based on the Alarm type</returns>
        private UInt16 SetAlarmType(AlarmType alarm)
        {
            // Inverse of GetAlarmType: Undefined is 0, ANC is 1 and ALS is 2. An enum value
            // outside these cases is written as 0.
            UInt16 value = (UInt16)0;
            switch (alarm)
            {
                case AlarmType.AlarmType_Undefined:
                    value = (UInt16)0;
                    break;
                case AlarmType.AlarmType_ANC:
                    value = (UInt16)1;
                    break;
                case AlarmType.AlarmType_ALS:
                    value = (UInt16)2;
                    break;
            }
            return value;
        }
        /// <summary>
        /// Builds a fresh list of not-assigned plus inputs I1 to I4. Each id is
        /// m_InputEnumToStringIdPrefix followed by the enum name. The method is virtual so a
        /// subclass can offer another set.
        /// </summary>
        protected virtual IList<EnumValue> GetAvailableInputs()
        {
            var list = new List<EnumValue>();
            list.Add(new EnumValue() { Value = (int)Inputs.Inputs_NOT_ASSIGNED, EnumStringId = m_InputEnumToStringIdPrefix + Inputs.Inputs_NOT_ASSIGNED.ToString() });
            list.Add(new EnumValue() { Value = (int)Inputs.Inputs_I1, EnumStringId = m_InputEnumToStringIdPrefix + Inputs.Inputs_I1.ToString() });
            list.Add(new EnumValue() { Value = (int)Inputs.Inputs_I2, EnumStringId = m_InputEnumToStringIdPrefix + Inputs.Inputs_I2.ToString() });
            list.Add(new EnumValue() { Value = (int)Inputs.Inputs_I3, EnumStringId = m_InputEnumToStringIdPrefix + Inputs.Inputs_I3.ToString() });
            list.Add(new EnumValue() { Value = (int)Inputs.Inputs_I4, EnumStringId = m_InputEnumToStringIdPrefix + Inputs.Inputs_I4.ToString() });
            return list;
        }
        /// <summary>
        /// Builds a fresh list of not-assigned, O1 and O2, with ids formed the same way from the
        /// output prefix.
        /// </summary>
        protected virtual IList<EnumValue> GetAvailableOutput()
        {
            var list = new List<EnumValue>();
            list.Add(new EnumValue() { Value = (int)Outputs.Outputs_NOT_ASSIGNED, EnumStringId = m_OutputEnumToStringIdPrefix + Outputs.Outputs_NOT_ASSIGNED.ToString() });
            list.Add(new EnumValue() { Value = (int)Outputs.Outputs_O1, EnumStringId = m_OutputEnumToStringIdPrefix + Outputs.Outputs_O1.ToString() });
            list.Add(new EnumValue() { Value = (int)Outputs.Outputs_O2, EnumStringId = m_OutputEnumToStringIdPrefix + Outputs.Outputs_O2.ToString() });
            return list;
        }
        /// <summary>
        /// Marks the alarm's Name as supported, with m_Name32ByteJBusVersion as its minimum
        /// version, and replaces any entry already present.
        /// </summary>
        protected virtual void UpdateAlarmName(CAlarmB30 alarm)
        {
            bool isVisible = true;
            //Update for Property dependency
            if (alarm.PropertyDependencyDictionary.Keys.Contains("Name"))
            {
                // The key check avoids the exception Add throws on a duplicate key; the indexer
                // replaces the existing item instead.
                alarm.PropertyDependencyDictionary["Name"] = new CPropertyDependencyItem() { MinJbusVersion = m_Name32ByteJBusVersion, IsSupportedInCurrentVersion = isVisible };
            }
            else
            {
                alarm.PropertyDependencyDictionary.Add("Name", new CPropertyDependencyItem() { MinJbusVersion = m_Name32ByteJBusVersion, IsSupportedInCurrentVersion = isVisible });
            }
        }
    }
}
