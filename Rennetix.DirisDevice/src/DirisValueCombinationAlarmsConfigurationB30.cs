/*
 * Reads and writes a device's table of combination alarms over Modbus, where each alarm joins two
 * source alarms with an Or or And operation. The constructor takes two optional numeric attributes
 * from the XML node: the register distance between alarm blocks and the version that unlocks extra
 * alarm types. ReadServiceForced steps through the blocks, decodes ten registers per alarm into
 * CCombinationAlarmB30 objects and collects them in the shared CSectionContentAlarmsB30 content.
 * WriteServiceForced encodes the same ten registers with the opposite mapping, so a read followed
 * by a write keeps known values. Both paths place alarm n at m_Address + n × m_OccurencesOffset.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using Rennetix.Driver;
using Rennetix.Protocol;
using Rennetix.Services;
using Rennetix.ProtocolModBus;

namespace Rennetix.DirisDevice
{
    public class DirisValueCombinationAlarmsConfigurationB30 : DirisValueAlarmsConfigurationB30
    {
        protected const string XML_ATTR_OCCURENCESOFFSET = "OccurencesOffset";
        protected const string XML_ATTR_EXTENDED_ALARM_TYPE_JBUS_VERSION = "ExtendedAlarmTypeJbusVersion";
        protected const string AlarmTypeString = "AlarmType_";


        /// <summary>
        /// Register distance between consecutive alarm blocks. It stays 0 when the attribute is
        /// missing or fails to parse, and then every alarm maps to the same address.
        /// </summary>
        protected ushort m_OccurencesOffset;
        /// <summary>
        /// Lowest version that adds the two extended alarm types to the offered list. A value of 0
        /// means they are never offered.
        /// </summary>
        protected ushort m_ExtendedAlarmTypeJbusVersion;

        /// <summary>
        /// Devcie Value
        /// </summary>
        /// <param name="xml_node_param"></param>
        /// <returns></returns>
        public DirisValueCombinationAlarmsConfigurationB30(XElement xml_node_param)
            : base(xml_node_param)
        {

            if (xml_node_param != null)
            {
                XAttribute attr;
                attr = xml_node_param.Attribute(XML_ATTR_OCCURENCESOFFSET);
                if (attr != null)
                {
                    // A failed TryParse sets the field to 0, so text such as "-1" or "70000" has
                    // the same effect as a missing attribute.
                    if (!ushort.TryParse(attr.Value, out m_OccurencesOffset))
                    {
                    }
                }
                attr = xml_node_param.Attribute(XML_ATTR_EXTENDED_ALARM_TYPE_JBUS_VERSION);
                if (attr != null)
                {
                    if (!ushort.TryParse(attr.Value, out m_ExtendedAlarmTypeJbusVersion))
                    {
                    }
                }

            }
            // Both read and write cast the service value to CSectionContentAlarmsB30, so this type
            // must stay in place.
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CSectionContentAlarmsB30();
        }

        /// <summary>
        /// Update Service Value
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {

        }


        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult result = null;
            ProtocolModBus.ProtocolModBus protocol = (ProtocolModBus.ProtocolModBus)Protocol;
            CSectionContentAlarmsB30 pContent = (CSectionContentAlarmsB30)m_serviceValue;
            ushort[] aryResult;
            //Initialize Alarms
            pContent.Alarms = new List<CAlarmB30>();

            bool error = false;

            ushort addr = m_Address;

            double jbusVersion = 0;
            
            // The version returned here is used both for naming the alarms and for choosing which
            // alarm types each alarm offers.
            IList<string> AlarmNames = GetAlarmNames(out jbusVersion);

            // Example: with m_Address 1000, offset 16 and three alarms, the reads start at 1000,
            // 1016 and 1032.
            for (int iOccurence = 0; iOccurence < m_NumberofAlarms; iOccurence++)
            {
                // The decoding below indexes registers 0 to 9, so m_Length must be at least 10.
                aryResult = protocol.ReadOperation(addr, m_Length, null);
                if (aryResult != null)
                {
                    CCombinationAlarmB30 oAlarm = GetCombinationAlarmInstance();
                    UpdateAlarmName(jbusVersion, AlarmNames, iOccurence, oAlarm);

                    // A register value of 0 means enabled. Any nonzero value reads as No.
                    oAlarm.Status = aryResult[0] == 0 ? YesNoStatus.Yes : YesNoStatus.No;
                    oAlarm.Criticality = GetCriticality(aryResult[1]);
                    oAlarm.AcknowledgementMethod = GetAcknowledgementMethod(aryResult[2]);
                    oAlarm.InputAcknowledgement = GetInputForAcknowlegement(aryResult[3]);
                    oAlarm.OutputReport = GetOutputForReport(aryResult[4]);

                    oAlarm.Alarm1Type = GetAlarmType(aryResult[5]);
                    oAlarm.Alarm1Index = (int)aryResult[6];

                    oAlarm.Alarm2Type = GetAlarmType(aryResult[7]);
                    oAlarm.Alarm2Index = (int)aryResult[8];

                    // Only 0 maps to Or. Every other value, not just 1, maps to And.
                    oAlarm.Operation = aryResult[9] == 0 ? EventCombinationMode.Or : EventCombinationMode.And;

                    oAlarm.AvailableInputList = GetAvailableInputsForAcknowlegement(Cfg, protocol);

                    oAlarm.AvailableOutputList = GetAvailableOutputForReport(Cfg, protocol);
                    oAlarm.NoOfDeviceInput = (int)m_NoOfDeviceInput;
                    oAlarm.NoOfDeviceOutput = (int)m_NoOfDeviceOutput;

                    oAlarm.AvailableAlarmTypes = GetAlarmTypes(jbusVersion);

                    pContent.Alarms.Add(oAlarm);
                }
                else
                {
                    // The loop stops at the first failed read. Alarms already added stay in the
                    // content, but the result reports an error.
                    error = true;
                    break;
                }

                addr += m_OccurencesOffset;
            }
            if (!error)
            {
                ///Return result
                result = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
            }
            else
            {
                ///Return result
                result = new CmdResult(s_dev_name, Cfg.ServiceName, ResultCode.EXE_ERROR, string.Format("Unable to read the data"));
            }
            return result;
        }

        /// <summary>
        /// The three base types are always offered. For example, with a threshold of 5, version 4.9
        /// yields three entries and version 5.0 yields five. AlarmRecorder is never offered here,
        /// although both code mappings handle it.
        /// </summary>
        protected virtual IList<EnumValue> GetAlarmTypes(double jbusVersion)
        {
            IList<EnumValue> enumValues = new List<EnumValue>();

            enumValues.Add(new EnumValue() { Value = (ushort)AlarmType.Modbus, EnumStringId = AlarmTypeString + AlarmType.Modbus.ToString() });
            enumValues.Add(new EnumValue() { Value = (ushort)AlarmType.ProcessAlarm, EnumStringId = AlarmTypeString + AlarmType.ProcessAlarm.ToString() });
            enumValues.Add(new EnumValue() { Value = (ushort)AlarmType.CalculatedAlarm, EnumStringId = AlarmTypeString + AlarmType.CalculatedAlarm.ToString() });

            if (m_ExtendedAlarmTypeJbusVersion != 0 && jbusVersion >= m_ExtendedAlarmTypeJbusVersion)
            {
                enumValues.Add(new EnumValue() { Value = (ushort)AlarmType.ExtendedAlarm, EnumStringId = AlarmTypeString + AlarmType.ExtendedAlarm.ToString() });
                enumValues.Add(new EnumValue() { Value = (ushort)AlarmType.ExtendedData, EnumStringId = AlarmTypeString + AlarmType.ExtendedData.ToString() });
            }

            return enumValues;
        }

        /// <summary>
        /// Subclasses can override this to return a derived alarm object, and the read loop fills
        /// it in the same way.
        /// </summary>
        protected virtual CCombinationAlarmB30 GetCombinationAlarmInstance()
        {
            return new CCombinationAlarmB30();
        }
        /// <summary>
        /// Maps register codes 0 to 4 and 8. Any other code, such as 5, falls back to Modbus, so a
        /// later write stores it as 0.
        /// </summary>
        AlarmType GetAlarmType(ushort value)
        {
            AlarmType retVal = AlarmType.Modbus;
            switch (value)
            {
                case 0:
                    retVal = AlarmType.Modbus;
                    break;
                case 1:
                    retVal = AlarmType.ProcessAlarm;
                    break;
                case 2:
                    retVal = AlarmType.CalculatedAlarm;
                    break;
                case 3:
                    retVal = AlarmType.ExtendedAlarm;
                    break;
                case 4:
                    retVal = AlarmType.ExtendedData;
                    break;
                case 8:
                    retVal = AlarmType.AlarmRecorder;
                    break;
            }
            return retVal;
        }

        /// <summary>
        /// Each alarm is written as unlock, ten-register block, name, then save, so a write stays
        /// unlocked no further than one alarm. A failure does not stop the loop, and the returned
        /// result is that of the first failed alarm, or of the last alarm tried when none failed.
        /// </summary>
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Rennetix.Protocol.Protocol protocol)
        {
            ICmdResult result = null;
            ProtocolModBus.ProtocolModBus mbProtocol = protocol as ProtocolModBus.ProtocolModBus;
            ushort[] aryResult;
            ProtocolModBus.ServiceModBusCfg serviceCfg = service as ProtocolModBus.ServiceModBusCfg;
            CSectionContentAlarmsB30 pContent = value as CSectionContentAlarmsB30;

            if (pContent != null)
            {
                // One buffer serves every alarm. All ten entries are overwritten on each pass, so
                // no value leaks from one alarm to the next.
                aryResult = new ushort[10];

                int alarmCount = 0;
                ICmdResult firstFailure = null;
                IList<CAlarmB30> alarams = pContent.Alarms;
                // The version is fetched once and used for every alarm name written in the loop.
                double jbusVersion = DirisValueCommonUtilityFunctions.GetJBUSVesrionInRawValue(Cfg, Protocol);

                // Each list element is cast to CCombinationAlarmB30. An element of another
                // CAlarmB30 type throws InvalidCastException.
                foreach (CCombinationAlarmB30 oAlarm in alarams)
                {
                    result = UnlockRegister(s_dev_name, service, value, protocol);
                    if (result != null && result.Success)
                    {
                        aryResult[0] = oAlarm.Status == YesNoStatus.Yes ? (ushort)0 : (ushort)1;

                        aryResult[1] = SetCriticality(oAlarm.Criticality);
                        aryResult[2] = SetAcknowledgementMethod(oAlarm.AcknowledgementMethod);
                        aryResult[3] = SetInputForAcknowlegement(oAlarm.InputAcknowledgement);
                        aryResult[4] = SetOutputForReport(oAlarm.OutputReport);

                        aryResult[5] = SetAlarmType(oAlarm.Alarm1Type);
                        aryResult[6] = (ushort)oAlarm.Alarm1Index;

                        aryResult[7] = SetAlarmType(oAlarm.Alarm2Type);
                        aryResult[8] = (ushort)oAlarm.Alarm2Index;

                        aryResult[9] = oAlarm.Operation == EventCombinationMode.Or ? (ushort)0 : (ushort)1;

                        // This matches the read layout. For example, with m_Address 1000 and
                        // offset 16, the third alarm (alarmCount 2) goes to 1032.
                        result = mbProtocol.Write(s_dev_name, serviceCfg, (ushort)(m_Address + (alarmCount * m_OccurencesOffset)), aryResult);

                        if (result != null && result.Success)
                        {
                            // Names sit in a separate area whose stride is the name length, not
                            // the alarm offset.
                            result = WriteAlarmName(s_dev_name, oAlarm.Name, (ushort)(m_AddressName32Byte + (alarmCount * m_LengthName32Byte)), jbusVersion, mbProtocol, serviceCfg);

                            // Saving happens only after the block and the name have both been
                            // written. If an earlier step fails, that alarm's registers are not
                            // saved.
                            if (result != null && result.Success)
                                result = SaveRegister(s_dev_name, service, value, protocol);
                        }
                    }
                    if (firstFailure == null && result != null && !result.Success)
                    {
                        firstFailure = result;
                    }
                    // Failed alarms are counted too, so later alarms still go to their own
                    // addresses.
                    alarmCount++;

                    //In order to restrict the number of alarms writing equals to m_NumberofAlarms
                    if (alarmCount == m_NumberofAlarms)
                    {
                        // Alarms beyond m_NumberofAlarms are ignored.
                        break;
                    }
                }
                if (firstFailure != null)
                {
                    result = firstFailure;
                }
            }
            else
            {
                // A value that is not alarm content is rejected before any unlock or write.
                result = new CmdResult(s_dev_name, serviceCfg.ServiceName, ResultCode.PARAM_EXCEPTION);
            }
            // When the alarm list is empty the loop never runs, and the result is null.
            return result;
        }

        /// <summary>
        /// This is the inverse of GetAlarmType. An enum value with no case here is written as 0.
        /// </summary>
        protected ushort SetAlarmType(AlarmType alarm)
        {
            ushort retVal = 0;
            switch (alarm)
            {
                case AlarmType.Modbus:
                    retVal = 0;
                    break;
                case AlarmType.ProcessAlarm:
                    retVal = 1;
                    break;
                case AlarmType.CalculatedAlarm:
                    retVal = 2;
                    break;
                case AlarmType.ExtendedAlarm:
                    retVal = 3;
                    break;
                case AlarmType.ExtendedData:
                    retVal = 4;
                    break;
                case AlarmType.AlarmRecorder:
                    retVal = 8;
                    break;
            }
            return retVal;
        }
    }
}
