/*
 * Reads and writes combination alarms using the same register block layout as the IO10 handling
 * above, but with narrower choices. Only Undefined and ALS are offered as alarm types, and the
 * input and output lists hold just the not-assigned entry. The constructor reads the spacing
 * between alarm blocks from the XML node. ReadServiceForced walks the blocks from the base address
 * and decodes each one into a CCombinationAlarmIO20. WriteServiceForced encodes the list back
 * block by block, unlocking before and saving after each write.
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
    /// Each block holds: word 0 status, 1 criticality, 2 acknowledgement method, 3 acknowledgement
    /// input, 4 report output, 5 and 6 the first alarm type and index, 7 and 8 the second, 9 the
    /// operation, and 10 to 25 the name. A block therefore needs at least 26 words.
    /// </summary>
    public class DirisValueCombinationAlarmsConfigurationIO20 : DirisValueAlarmsConfigurationB30
    {
        protected const string XML_ATTR_OCCURENCESOFFSET = "OccurencesOffset";
        protected const string AlarmTypeString = "AlarmType_";
        /// <summary>
        /// Register distance between alarm blocks. A missing or unparsable attribute leaves it 0,
        /// so all alarms then share one start address.
        /// </summary>
        protected ushort m_OccurencesOffset;
        protected ushort m_ExtendedAlarmTypeJbusVersion;

        public DirisValueCombinationAlarmsConfigurationIO20(XElement xml_node_param)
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
            // These run after the base constructor, so they override anything it placed in these
            // fields.
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CSectionContentAlarmsB30();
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
            // Each read starts a new list. On failure the list keeps only the alarms read before
            // the failing block.
            servcieVal.Alarms = new List<CAlarmB30>();
            // For example, m_Address 200 with offset 40 reads blocks at 200, 240 and 280; the
            // ushort sum wraps past 65535.
            ushort startAdd = m_Address;
            double jbusVersion = 0;

            //foreward iteration of alarm
            for (int i = 0; i < m_NumberofAlarms; ++i)
            {
                // A null reply ends the loop immediately and turns the whole call into
                // ErrorAccess.
                values = ProtocolModBus.ReadOperation(startAdd, m_Length, null);
                if (null != values)
                {
                    // The factory returns CCombinationAlarmIO20 here, so an override must return
                    // that type or a subclass of it.
                    CCombinationAlarmIO20 alarm = GetCombinationAlarmInstance();
                    UpdateAlarmName(alarm);
                    // Raw 0 is YES and any other value is NO, the inverse of the 0 or 1 written on
                    // save.
                    alarm.Status = 0 == values[0] ? YesNoStatus.YesNoStatus_YES : YesNoStatus.YesNoStatus_NO;
                    alarm.Criticality = GetCriticality(values[1]);
                    alarm.AcknowledgementMethod = GetAcknowledgementMethod(values[2]);
                    alarm.InputAcknowledgement = GetInputForAcknowlegement(values[3]);
                    alarm.OutputReport = GetOutputForReport(values[4]);
                    alarm.Alarm1Type = GetAlarmType(values[5]);
                    alarm.Alarm1Index = values[6];
                    alarm.Alarm2Type = GetAlarmType(values[7]);
                    alarm.Alarm2Index = values[8];
                    // Raw 0 selects OR and anything else selects AND.
                    alarm.Operation = 0 == values[9] ? EventCombinationMode.EventCombinationMode_OR : EventCombinationMode.EventCombinationMode_AND;
                    UInt16[] buf = new UInt16[16];
                    // Copies words 10 to 25 as the name; this throws if the reply holds fewer than
                    // 26 words.
                    Array.Copy(values, 10, buf, 0, 16);
                    alarm.Name = DirisValueCommonUtilityFunctions.GetStringFromWordsReverseValue(buf);
                    // New lists are built per alarm, and both hold only the not-assigned entry.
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
        /// Offers only Undefined and ALS, with ids "AlarmType_AlarmType_Undefined" and
        /// "AlarmType_AlarmType_ALS"; ANC is not in the list.
        /// </summary>
        protected virtual IList<EnumValue> GetAlarmTypes(double jbusVersion)
        {
            IList<EnumValue> availableAlarmTypes = new List<EnumValue>();
            availableAlarmTypes.Add(new EnumValue() { Value = (int)AlarmType.AlarmType_Undefined, EnumStringId = AlarmTypeString + AlarmType.AlarmType_Undefined.ToString() });
            availableAlarmTypes.Add(new EnumValue() { Value = (int)AlarmType.AlarmType_ALS, EnumStringId = AlarmTypeString + AlarmType.AlarmType_ALS.ToString() });
            return availableAlarmTypes;
        }
        
        /// <summary>
        /// Factory hook for ReadServiceForced; an override can supply a derived alarm.
        /// </summary>
        protected virtual CCombinationAlarmIO20 GetCombinationAlarmInstance()
        {
            return new CCombinationAlarmIO20();
        }

        /// <summary>
        /// Get the Alarm type
        /// </summary>     
        /// <param name="value">the Alarm type value from the device</param>
        /// <returns>Alarm type based on parameter value</returns>
        private AlarmType GetAlarmType(ushort value)
        {
            // Raw 0 gives Undefined and 2 gives ALS. There is no case for 1, so 1 and every other
            // value read back as Undefined.
            AlarmType alarm = AlarmType.AlarmType_Undefined;
            switch (value)
            {
                case 0:
                    alarm = AlarmType.AlarmType_Undefined;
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
            // Any value that is not a CSectionContentAlarmsB30 returns InvalidParameter without
            // device access.
            CSectionContentAlarmsB30 servcieVal = value as CSectionContentAlarmsB30;
            if (null != servcieVal)
            {
                // One buffer serves all alarms; words after index 25 are never set and are sent as
                // 0.
                values = new UInt16[m_Length];
                // Also positions each slot. If m_NumberofAlarms is 0, the limit check below never
                // matches, and every alarm in the list is written.
                int alarmIndex = 0;
                bool isFailed = false;
                ICmdResult failedResult = null;
                IList<CAlarmB30> alarms= servcieVal.Alarms;
                double jbusVersion = DirisValueCommonUtilityFunctions.GetJBUSVesrionInRawValue(Cfg, base.Protocol);
                
                // Elements are cast to CCombinationAlarmB30, and any other element type throws. An
                // empty list leaves the result null.
                foreach (CCombinationAlarmB30 alarm in alarms)
                {
                    //unlock
                    result = UnlockRegister(s_dev_name, service, value, protocol);
                    // Unlocks again before every alarm. A failed unlock skips this alarm, records
                    // the failure and moves on to the next slot.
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
                         
                        // The name becomes 16 words, placed in words 10 to 25.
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

                        // The slot address is m_Address plus index times offset: 200 + 2 × 40 =
                        // 280 for the third alarm. The cast keeps the low 16 bits.
                        result = ProtocolModBus.Write(s_dev_name, moduleService, (ushort)(m_Address + (alarmIndex * m_OccurencesOffset)), values);
                        // The save follows only a successful write, and its result stands as this
                        // alarm's result.
                        if (null != result && result.Success)
                            result = SaveRegister(s_dev_name, service, value, protocol);

                    }
                    // The first failure is kept; later ones do not replace it.
                    if (false == isFailed && (null == result || false == result.Success))
                    {
                        isFailed = true;
                        failedResult = result;
                    }
                    // Stops after m_NumberofAlarms alarms even if the list holds more; the
                    // returned result is that of the first failed alarm, else of the last one.
                    if (++alarmIndex == m_NumberofAlarms)
                        break;
                }
                if (isFailed)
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
            // Unlike GetAlarmType, ANC still maps to 1 here, so an alarm set to ANC is written as
            // 1 but reads back as Undefined.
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
        /// Offers only the not-assigned input; the method is private, so a subclass cannot change
        /// it.
        /// </summary>
        private IList<EnumValue> GetAvailableInputs()
        {
            var list = new List<EnumValue>();
            list.Add(new EnumValue() { Value = (int)Inputs.Inputs_NOT_ASSIGNED, EnumStringId = m_InputEnumToStringIdPrefix + Inputs.Inputs_NOT_ASSIGNED.ToString() });
            return list;
        }
        /// <summary>
        /// Offers only the not-assigned output, with the id built from the output prefix.
        /// </summary>
        private IList<EnumValue> GetAvailableOutput()
        {
            var list = new List<EnumValue>();
            list.Add(new EnumValue() { Value = (int)Outputs.Outputs_NOT_ASSIGNED, EnumStringId = m_OutputEnumToStringIdPrefix + Outputs.Outputs_NOT_ASSIGNED.ToString() });
            return list;
        }

        /// <summary>
        /// Records Name as supported, with m_Name32ByteJBusVersion as its minimum version, and
        /// replaces any earlier entry.
        /// </summary>
        private void UpdateAlarmName(CAlarmB30 alarm)
        {
            bool isVisible = true;
            //Update for Property dependency
            if (alarm.PropertyDependencyDictionary.Keys.Contains("Name"))
            {
                // The key check keeps Add from throwing on a duplicate key; the indexer overwrites
                // instead.
                alarm.PropertyDependencyDictionary["Name"] = new CPropertyDependencyItem() { MinJbusVersion = m_Name32ByteJBusVersion, IsSupportedInCurrentVersion = isVisible };
            }
            else
            {
                alarm.PropertyDependencyDictionary.Add("Name", new CPropertyDependencyItem() { MinJbusVersion = m_Name32ByteJBusVersion, IsSupportedInCurrentVersion = isVisible });
            }
        }
    }
}
