using log4net;
using Rennetix.Modules;
using Rennetix.ProtocolModBus;
using Rennetix.Protocol;
using Rennetix.Services;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// This class contains the Boolean Alarm for the Diris Device.
    /// </summary>
    public class DirisValueBooleanAlarmsConfiguration : DirisValueAlarmsConfigurationB30
    {
        /// <summary>
        /// Key strings for LM103 Alarm instances 
        /// </summary>
        protected const string AlarmBasedONEnumStr = "AlarmBasedOnEnum_";

        /// <summary>
        /// To identify the LM103 available version. 
        /// For All previous version 5.0.x device ,this value will be unknown or zero.
        /// For the version 5.2 device , OnChange(90008) and None(90007) options are available.
        /// For the version 5.3, On Change value(90008) , 3 Phases Unbalance(136012), None(90007) options are available. 
        /// </summary>
        protected const string XML_ATTR_SUPPORTED_JBUS_VERSION = "SupportedJBusVersion";
        /// <summary>
        /// To identify the LM103 available version. 
        /// For All previous version 5.0.x device ,this value will be unknown or zero.
        /// For the version 5.2 device , OnChange(90008) and None(90007) options are available.
        /// For the version 5.3, On Change value(90008) , 3 Phases Unbalance(136012), None(90007) options are available. 
        /// </summary>
        protected ushort m_SupportedJbusVersion = 0;

        /// <summary>
        /// Key strings for LM103 acknowledgement method string 
        /// </summary>
        protected const string AcknowledgementMethodString = "Acknowledgment_";

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="xml_node_param">configuration xml node</param>
        public DirisValueBooleanAlarmsConfiguration(XElement xml_node_param)
            : base(xml_node_param)
        {
            // A missing node, missing attribute or unparsable value leaves the version at zero.
            if (xml_node_param != null)
            {
                XAttribute supportedJbusVersionAttribute = xml_node_param.Attribute(XML_ATTR_SUPPORTED_JBUS_VERSION);
                if (supportedJbusVersionAttribute != null)
                {
                    // On a failed parse TryParse sets the out field to zero, which the
                    // availability check treats as an unknown version.
                    if (!ushort.TryParse(supportedJbusVersionAttribute.Value, out m_SupportedJbusVersion))
                    {
                        // not set yet
                    }
                }
                else
                {
                    // not set yet
                }
            }
            else
            {
                // not set yet
            }

            // Set after the base constructor so these replace whatever value objects the base
            // class created.
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CSectionContentAlarmsB30();
        }

        /// <summary>
        ///  Function to update the service value.
        /// </summary>
        /// <param name="cacheParam"></param>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
        }

        /// <summary>
        ///  Function to checkItifThisServiceAvailableOnThisDevice.
        /// </summary>
        /// <param name="serviceCfg">serviceCfg</param>
        /// <param name="protocol">protocol</param>
        /// <returns>False - if this service not available on the device.</returns>
        public override bool CheckTheAvailablityOfThisService(ServiceCfg serviceCfg, Protocol.Protocol protocol)
        {
            // The service is offered only when the device JBus version meets the version read from
            // the XML configuration.
            return DirisValueCommonUtilityFunctions.CheckTheAvailablityByJBusVersion(Cfg, Protocol, m_SupportedJbusVersion);
        }

        /// <summary>
        /// Function called to Force read data.
        /// </summary>
        /// <param name="s_dev_name">Device name.</param>
        /// <param name="param">Empty</param>
        /// <returns>Received Data and status.</returns>
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult cmdResult;
            ushort[] resultData = null;
            bool abortReading = false;

            ModBusValue modBusValue = m_protoValue as ModBusValue;
            ProtocolModBus.ProtocolModBus modBusProtocol = Protocol as ProtocolModBus.ProtocolModBus;
            CSectionContentAlarmsB30 alarmConfiguration = m_serviceValue as CSectionContentAlarmsB30;

            // The list is rebuilt on every forced read, so alarms from an earlier read never
            // remain after a failure part way through.
            alarmConfiguration.Alarms = new List<CAlarmB30>();

            ushort currentAddress = m_Address;
            ushort currentNameAddress = m_AddressName32Byte;
            // Each alarm occupies a 16-register block for its data and another 16-register block
            // for its name; both addresses advance by 16 per alarm.
            for (int i = 0; i < m_NumberofAlarms; i++)
            {
                // On Startup, every alarm data and alarm name will be read, in sequential.
                // Length : 16-bytes data , address : num of alarm*16
                resultData = modBusProtocol.ReadOperation(currentAddress, m_Length);
                if ((resultData) != null)
                {
                    CBooleanAlarm booleanAlarm = new CBooleanAlarm();

                    // 0- No untill 1 -Yes
                    booleanAlarm.Status = (resultData[0] == 0) ? YesNoStatus.Yes : YesNoStatus.No;
                    // Criticality - [0 - Info , 1 - Warning , 2 - Minor , 3 - Major , 4 - Critical]
                    booleanAlarm.Criticality = GetCriticality(resultData[1]);
                    // Acknowledgement Method - [0 - Manual , 1 - Automatic]
                    booleanAlarm.AcknowledgementMethod = GetAcknowledgementMethod(resultData[2]);
                    // Latch Mode - [0 - No , 1 - Yes]
                    // Sticky Mode - [0 - Alert , 1 - Occurance or non sticky]
                    // Alarm Based on
                    // Alarm Value On change - 90008, 3 Phase Unbalance - 136012 ( only for 5.3  alarm version)
                    string strValue;
                    double value;
                    // This value is not used afterwards.
                    strValue = resultData[12].ToString();
                    // Registers 5 and 6 together hold the 32-bit alarm-based-on code, which is too
                    // large for one 16-bit word.
                    value = new TwoWordsModBusValue(resultData[5], resultData[6]).DoubleValue;
                    // Any code other than None, OnChanges or ThreePhaseUnbalance becomes the enum
                    // default.
                    booleanAlarm.AlarmBasedOn = GetAlarmBasedOn((long)value);
                    // Instance index
                    booleanAlarm.InstanceIndex = resultData[7];
                    booleanAlarm.AvailableBasedOnValues = GetAvailableAlarmBasedOnValues();

                    // Read the Alarm name
                    resultData = modBusProtocol.ReadOperation(currentNameAddress, m_LengthName32Byte);
                    booleanAlarm.BooleanAlarmName = DirisValueCommonUtilityFunctions.GetStringFromWordsReverseValue(resultData);
                    currentNameAddress += 16;

                    alarmConfiguration.Alarms.Add(booleanAlarm);
                }
                else
                {
                    // if error abort reading
                    abortReading = true;
                    // Stops at the first failed data read; alarms already read stay in the list
                    // but the whole call reports a read failure.
                    break;
                }

                // The cast wraps at 65535, so the base address plus the block count times 16 must
                // stay within the 16-bit register range.
                currentAddress = (ushort)(currentAddress + 16);
            }

            IList<string> instanceID = new List<string>();

            // The names are read a second time into a list that is not used after this loop;
            // failed reads add an empty string so positions still match alarm indexes.
            currentNameAddress = m_AddressName32Byte;
            for (int i = 0; i < m_NumberofAlarms; i++)
            {
                // Read the Alarm name
                resultData = modBusProtocol.ReadOperation(currentNameAddress, m_LengthName32Byte);
                if ((resultData) != null)
                {
                    instanceID.Add(DirisValueCommonUtilityFunctions.GetStringFromWordsReverseValue(resultData));
                }
                else
                {
                    instanceID.Add(string.Empty);
                }
                currentNameAddress += 16;
            }

            // The result reflects only the data reads of the first loop; name read failures do not
            // change it.
            if (!abortReading)
            {
                cmdResult = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
            }
            else
            {
                cmdResult = new CmdResult(s_dev_name,
                                Cfg.ServiceName,
                                ErrorCodes.FAILED_WHILE_READING,
                                string.Format("Unable to read the data"));
            }

            return cmdResult;
        }

        /// <summary>
        /// Function to get the Available Methods for Alarm Based On .
        /// </summary>
        /// <returns>Drop down items for AlarmBasedONProperty.</returns>
        private IList<EnumValue> GetAvailableAlarmBasedOnValues()
        {
            IList<EnumValue> enumValueList = new List<EnumValue>();

            // All three options are always offered, whatever the device version.
            enumValueList.Add(new EnumValue() { Value = (int)AlarmBasedON.OnChanges, EnumStringId = AlarmBasedONEnumStr + AlarmBasedON.OnChanges });
            enumValueList.Add(new EnumValue() { Value = (int)AlarmBasedON.ThreePhaseUnbalance, EnumStringId = AlarmBasedONEnumStr + AlarmBasedON.ThreePhaseUnbalance });
            enumValueList.Add(new EnumValue() { Value = (int)AlarmBasedON.None, EnumStringId = AlarmBasedONEnumStr + AlarmBasedON.None });

            return enumValueList;
        }

        /// <summary>
        /// Get available acknlogement method for variable based and boolean based alarm dropdown.
        /// </summary>
        /// <returns>List of available acknlogement method </returns>
        protected virtual IList<EnumValue> GetAvailableAcknowlegementMethod()
        {
            IList<EnumValue> enumValueList = new List<EnumValue>();

            enumValueList.Add(new EnumValue() { Value = (int)Acknowledgment.Manual, EnumStringId = AcknowledgementMethodString + Acknowledgment.Manual });
            enumValueList.Add(new EnumValue() { Value = (int)Acknowledgment.Automatic, EnumStringId = AcknowledgementMethodString + Acknowledgment.Automatic });

            return enumValueList;
        }

        /// <summary>
        /// Get alarm based on General method.
        /// </summary>
        /// <param name="serviceID">enum value came from service</param>
        /// <returns>Corresponding LM103 enum value</returns>
        private AlarmBasedON GetAlarmBasedOn(long serviceID)
        {
            // Unknown codes fall back to the default enum value, not to an error.
            AlarmBasedON alarmBasedOn = default(AlarmBasedON);
            switch (serviceID)
            {
                case ((long)AlarmBasedON.None):
                    alarmBasedOn = AlarmBasedON.None;
                    break;
                case ((long)AlarmBasedON.OnChanges):
                    alarmBasedOn = AlarmBasedON.OnChanges;
                    break;
                case ((long)AlarmBasedON.ThreePhaseUnbalance):
                    alarmBasedOn = AlarmBasedON.ThreePhaseUnbalance;
                    break;
                default:
                    break;

            }
            return alarmBasedOn;
        }
        /// <summary>
        /// Get alarm based on in the form of integer value
        /// </summary>
        /// <param name="basedOn">alarm based on enum</param>
        /// <returns>enum value</returns>
        private long SetAlarmBasedOn(AlarmBasedON basedOn)
        {
            // An unmapped enum value is written as zero.
            long returnValue = 0;
            switch (basedOn)
            {
                   
                case AlarmBasedON.None:
                    returnValue = (long)AlarmBasedON.None;
                    break;
                case AlarmBasedON.OnChanges:
                    returnValue = (long)AlarmBasedON.OnChanges;
                    break;
                case AlarmBasedON.ThreePhaseUnbalance:
                    returnValue = (long)AlarmBasedON.ThreePhaseUnbalance;
                    break;
                default:
                    break;
            }
            return returnValue;
        }

        /// <summary>
        /// Function called to Force write data.
        /// </summary>
        /// <param name="s_dev_name">Device name.</param>
        /// <param name="service">Service config</param>
        /// <param name="value">Write value</param>
        /// <param name="protocol">Protocol</param>
        /// <returns>command result</returns>
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult cmdResult = null;
            ICmdResult failedResult = null;
            ushort[] writeData;

            ProtocolModBus.ProtocolModBus modBusProtocol = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg serviceModBus = service as ServiceModBusCfg;

            CSectionContentAlarmsB30 alarmData = value as CSectionContentAlarmsB30;
            if (alarmData != null)
            {
                // Fifteen registers are written per alarm; registers 3, 4, 12, 13 and 14 are
                // always sent as zero, and the array is reused so each alarm overwrites the same
                // slots.
                writeData = new ushort[15];
                int alarmIndex = 0;
                // The foreach casts each element to CBooleanAlarm, so a list with any other alarm
                // type throws an InvalidCastException.
                foreach (CBooleanAlarm alarm in alarmData.Alarms)
                {
                    // The registers are unlocked before each alarm; when unlocking fails, that
                    // alarm is skipped and the loop moves on.
                    cmdResult = UnlockRegister(s_dev_name, service, value, protocol);
                    if (cmdResult != null && cmdResult.Success)
                    {
                        // 0- No untill 1 -Yes
                        writeData[0] =(ushort) ((alarm.Status == YesNoStatus.Yes) ? 0 : 1);
                        // Criticality - [0 - Info , 1 - Warning , 2 - Minor , 3 - Major , 4 - Critical]
                        writeData[1] = SetCriticality(alarm.Criticality);
                        // Acknowledgement Method - [0 - Manual , 1 - Automatic]
                        writeData[2] = SetAcknowledgementMethod(alarm.AcknowledgementMethod);
                        // Latch Mode - [0 - No , 1 - Yes]
                        // Sticky Mode - [0 - Alert , 1 - Occurance or non sticky]
                        // Alarm Based on
                        // On change - 90008
                        // Threephase Unbalance - 136012
                        // None - 90007
                        ushort[] convertedValue = DirisValueCommonUtilityFunctions.GetWordsFromTwoWordsValue((int)alarm.AlarmBasedOn);
                        writeData[5] = convertedValue[0];
                        writeData[6] = convertedValue[1];
                        // Instance index
                        writeData[7] = (ushort)alarm.InstanceIndex;

                        // Registers 8 to 11 hold a four-word flag: zero when the alarm is based on
                        // None, one otherwise.
                        if ((int)alarm.AlarmBasedOn == (int)AlarmBasedON.None)
                        {
                            convertedValue = DirisValueCommonUtilityFunctions.GetFourWordsFromSignedValue(0);
                            writeData[8] = convertedValue[0];
                            writeData[9] = convertedValue[1];
                            writeData[10] = convertedValue[2];
                            writeData[11] = convertedValue[3];
                        }
                        else
                        {
                            convertedValue = DirisValueCommonUtilityFunctions.GetFourWordsFromSignedValue(1);
                            writeData[8] = convertedValue[0];
                            writeData[9] = convertedValue[1];
                            writeData[10] = convertedValue[2];
                            writeData[11] = convertedValue[3];

                        }
                        

                        // Length : 16-bytes data , address : num of alarm*16
                        cmdResult = modBusProtocol.Write(s_dev_name, serviceModBus, (ushort)(m_Address + (alarmIndex * 16)), writeData);
                        if (cmdResult != null && cmdResult.Success)
                            cmdResult = SaveRegister(s_dev_name, service, value, protocol);


                        // Set the Alarm name
                        SetAlarmName(alarm.BooleanAlarmName, (ushort)alarmIndex, s_dev_name, modBusProtocol, serviceModBus);
                    }
                    else
                    {
                        cmdResult = new CmdResult(s_dev_name, serviceModBus.ServiceName, ErrorCodes.WRITE_ERROR_WRONG_PARAMETER);
                    }

                    if (cmdResult != null && !cmdResult.Success && failedResult == null)
                        failedResult = cmdResult;

                    // configures the counter
                    alarmIndex++;
                    // Alarms beyond the configured count are ignored.
                    if (alarmIndex == m_NumberofAlarms)
                        break;
                }
            }
            else
            {
                cmdResult = new CmdResult(s_dev_name, serviceModBus.ServiceName, ErrorCodes.WRITE_ERROR_WRONG_PARAMETER);
            }

            // The first failed result is returned if any, otherwise the result for the last alarm
            // handled; an empty alarm list returns null.
            return failedResult ?? cmdResult;
        }

        /// <summary>
        /// The function is checking for the alarminstance name,and setting the new value if its not empty
        /// </summary>
        /// <param name="alarmName">name of the alarm instance</param>
        /// <param name="alarmIndex">index of the instance</param>
        /// <param name="s_dev_name">device name</param>
        /// <param name="protocolModBus">protocol modbus instance</param>
        /// <param name="serviceModbusCfg">service configuration</param>
        private void SetAlarmName(string alarmName,ushort alarmIndex, string s_dev_name, ProtocolModBus.ProtocolModBus protocolModBus, ServiceModBusCfg serviceModbusCfg)
        {
            ushort[] convertedValue = null;
            // Set the Alarm name
            ushort currentNameAddress = (ushort)(m_AddressName32Byte + (alarmIndex * 16));
            ushort[] writeData = new ushort[16];
            ICmdResult cmdResult = null;
            // Convert the string into 16 , word length
            convertedValue = DirisValueCommonUtilityFunctions.GetWordsReverseValueFromString(alarmName, 16);
            // Save 
            for (int index = 0; index < 16; index++)
            {
                writeData[index] = convertedValue[index];
            }
            cmdResult = protocolModBus.Write(s_dev_name, serviceModbusCfg, currentNameAddress, writeData);
            if (cmdResult != null && cmdResult.Success)
            {
                // The name is saved only after a successful write; the save result is not reported
                // to the caller.
                cmdResult = SaveRegister(s_dev_name, serviceModbusCfg, ServiceValue, Protocol);
            }
        }
    }
}
