/*
 * Reads and writes the EN 50160 alarm settings of a DirisMeterB30 over Modbus. Each alarm uses a
 * block of eight registers, and the blocks are spaced ten registers apart starting at the
 * configured Address. A read fills the CSectionContentAlarmsB30 service value with one
 * CEN50160AlarmB30 per alarm, decoding each register through inherited Get helpers. A write walks
 * the given alarms; for each one it unlocks, writes the eight encoded registers and then saves.
 * Both directions first check, through a shared utility, that the device's JBus version supports
 * the service.
 */
using Rennetix.DCSDataAccessLayer;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using Rennetix.Device;
using Rennetix.Driver;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// DirisMeterB30 EN50160 Alarms Configuration
    /// </summary>
    public class DirisValueEN50160AlarmsConfigurationB30 : DirisValueAlarmsConfigurationB30
    {
        /// <summary>
        /// Acknowledgement method string
        /// </summary>
        protected const string AcknowledgementMethodString = "Acknowledgment_";

        /// <summary>
        /// Supported J bus version string
        /// </summary>
        protected const string XML_ATTR_SUPPORTED_JBUS_VERSION = "SupportedJBusVersion";

        /// <summary>
        /// Supported Jbus version value
        /// </summary>
        protected ushort m_SupportedJbusVersion;


        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="xml_node_param"></param>
        public DirisValueEN50160AlarmsConfigurationB30(XElement xml_node_param) : base(xml_node_param)
        {

            // ReadServiceForced casts m_serviceValue to CSectionContentAlarmsB30 and uses it
            // without a null check, so this must stay a CSectionContentAlarmsB30.
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CSectionContentAlarmsB30();

            if (xml_node_param != null)
            {
                // The base constructor has already run by this point, so Address and Length are
                // parsed before this attribute is read.
                XAttribute attr = xml_node_param.Attribute(XML_ATTR_SUPPORTED_JBUS_VERSION);
                if (attr != null)
                {
                    // When the attribute is missing, the version stays at its default of 0. When
                    // it does not parse, TryParse also sets it to 0, so text such as "-1" or
                    // "70000" ends up as version 0.
                    if (!ushort.TryParse(attr.Value, out m_SupportedJbusVersion))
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

        }

        /// <summary>
        /// Stub to implement abstract function from base class
        /// </summary>
        /// <param name="cacheParam">cache parameeter</param>
        protected override void UpdateServiceValue(object cacheParam = null)
        {


        }

        /// <summary>
        /// Common function to check the availablity of EN 50160 function.
        /// </summary>
        /// <param name="serviceCfg">service cfg</param>
        /// <param name="protocol">protocol</param>
        /// <returns>boolean</returns>
        public override bool CheckTheAvailablityOfThisService(ServiceCfg serviceCfg, Protocol.Protocol protocol)
        {
            // Availability is decided from this instance's own Cfg and Protocol plus the
            // configured version. The serviceCfg and protocol arguments are not passed on.
            return DirisValueCommonUtilityFunctions.CheckTheAvailablityByJBusVersion(Cfg, Protocol, m_SupportedJbusVersion);
        }

        /// <summary>
        /// Function to read alarms EN50160
        /// </summary>
        /// <param name="s_dev_name">device name</param>
        /// <param name="param">parameter</param>
        /// <returns>result</returns>
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult result;
            ushort[] modbusvalues;
            bool readerror = false;
            // The cast uses 'as', but the loop dereferences modRTU directly, so Protocol must be a
            // ProtocolModBus whenever the service is available.
            ProtocolModBus.ProtocolModBus modRTU = Protocol as ProtocolModBus.ProtocolModBus;

            CSectionContentAlarmsB30 alarmInstance = m_serviceValue as CSectionContentAlarmsB30;
            // The list is replaced on every call. If the availability check fails, the service
            // value is left with an empty list. If a read fails, it keeps only the alarms decoded
            // before that failure.
            alarmInstance.Alarms = new List<CAlarmB30>();

            int i = 0;

            ushort registerAddress = m_Address;

            if (CheckTheAvailablityOfThisService(Cfg, Protocol))
            {
                // Each pass reads m_Length registers and decodes indexes 0 to 7, so Length must be
                // at least 8. Example: with Address 100 and three alarms, the reads start at 100,
                // 110 and 120.
                for (i = 0; i < m_NumberofAlarms; i++)
                {
                    modbusvalues = modRTU.ReadOperation(registerAddress, m_Length);
                    if (modbusvalues != null)
                    {
                        CEN50160AlarmB30 enAlarm = new CEN50160AlarmB30();

                        // A register value of 0 means enabled (YES) and any other value means NO.
                        // WriteServiceForced encodes YES back as 0 and anything else as 1, so the
                        // value round-trips.
                        enAlarm.Status = modbusvalues[0] == 0 ? YesNoStatus.YES : YesNoStatus.NO;
                        enAlarm.Criticality = GetCriticality(modbusvalues[1]);
                        enAlarm.AcknowledgementMethod = GetAcknowledgementMethod(modbusvalues[2]);
                        enAlarm.InputAcknowledgement = GetInputForAcknowlegement(modbusvalues[3]);
                        enAlarm.OutputReport = GetOutputForReport(modbusvalues[4]);

                        enAlarm.EventType = GetEventAlarmType(modbusvalues[5]);
                        enAlarm.StartupDelay = modbusvalues[6];
                        enAlarm.DropoutDelay = modbusvalues[7];

                        // The choice lists are rebuilt for every alarm, so each alarm carries its
                        // own list objects. The input and output lists are built from Cfg and the
                        // Modbus protocol.
                        enAlarm.AvailableAcknowledgementMethod = GetAvailableAcknowlegement();

                        enAlarm.AvailableInputList = GetAvailableInputsForAcknowlegement(Cfg, modRTU);
                        enAlarm.AvailableOutputList = GetAvailableOutputForReport(Cfg, modRTU);
                        enAlarm.NoOfDeviceInput = m_NoOfDeviceInput;
                        enAlarm.NoOfDeviceOutput = m_NoOfDeviceOutput;

                        alarmInstance.Alarms.Add(enAlarm);
                    }
                    else
                    {
                        // A null read ends the loop immediately. The result then reports failure
                        // even though earlier alarms were already added to the service value.
                        readerror = true;
                        break;
                    }

                    // Moves to the next ten-register block. The ushort cast wraps past 65535; for
                    // example, 65530 + 10 becomes 4.
                    registerAddress = (ushort)(registerAddress + ((ushort)0x000A));
                }

                if (!readerror)
                {
                    result = new CmdResultOK(s_dev_name, Cfg.ServiceName, this.ServiceValue);
                }
                else
                {
                    // A read failure and an unavailable service both produce code -4 with the same
                    // text, so the result alone does not tell them apart. string.Format with an
                    // empty argument array returns the text unchanged.
                    result = new CmdResult(s_dev_name,
                        Cfg.ServiceName, -4, string.Format("Unable to read the data", Array.Empty<object>()));
                }
            }
            else
            {
                result = new CmdResult(s_dev_name, Cfg.ServiceName,
                                            -4, string.Format("Unable to read the data", Array.Empty<object>()));
            }

            return result;
        }

        /// <summary>
        /// Get the available acknowledgement
        /// </summary>
        /// <returns>enum list of available acknowlegdement</returns>
        protected virtual IList<EnumValue> GetAvailableAcknowlegement()
        {
            // The CAlarmB30 only holds the list while it is built, and the list itself is
            // returned. Each entry pairs the enum's ushort value with a string id made of the
            // prefix plus the enum name, for example "Acknowledgment_EVENT".
            CAlarmB30 alarmB30 = new CAlarmB30();

            alarmB30.AvailableAcknowledgementMethod = new List<EnumValue>();

            alarmB30.AvailableAcknowledgementMethod.Add(new EnumValue()
            {
                Value = (ushort)Acknowledgment.OPEN_AND_ACKNOWDEMENT,
                EnumStringId = AcknowledgementMethodString + Acknowledgment.OPEN_AND_ACKNOWDEMENT.ToString()
            });

            alarmB30.AvailableAcknowledgementMethod.Add(new EnumValue()
            {
                Value = (ushort)Acknowledgment.CLOSE_AND_ACKNOWDEMENT,
                EnumStringId = AcknowledgementMethodString + Acknowledgment.CLOSE_AND_ACKNOWDEMENT.ToString()
            });

            alarmB30.AvailableAcknowledgementMethod.Add(new EnumValue()
            {
                Value = (ushort)Acknowledgment.EVENT,
                EnumStringId = AcknowledgementMethodString + Acknowledgment.EVENT.ToString()
            });

            return (alarmB30.AvailableAcknowledgementMethod);
        }

        /// <summary>
        /// Function to GET Alarm type
        /// </summary>
        /// <param name="value">ushort value</param>
        /// <returns>Eventtype</returns>
        private EventType GetEventAlarmType(ushort value)
        {
            // Register values other than 0 to 3 fall through the switch and stay NONE. A device
            // value of 4 therefore reads as NONE and is written back as 0.
            EventType eventType = EventType.NONE;

            switch (value)
            {
                case 0:
                    eventType = EventType.NONE;
                    break;

                case 1:
                    eventType = EventType.ALARM_ON_SS_DURATION;
                    break;

                case 2:
                    eventType = EventType.ALARM_ON_PARTICIPATION_ABNORMAL;
                    break;

                case 3:
                    eventType = EventType.ALARM_ON_PARTICIPATION_NORMAL;
                    break;

            }

            return eventType;
        }

        /// <summary>
        /// Function to write alarms EN50160
        /// </summary>
        /// <param name="s_dev_name">device name</param>
        /// <param name="service">service</param>
        /// <param name="value">value</param>
        /// <param name="protocol">protocol</param>
        /// <returns>result</returns>
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult result = null;
            ushort[] modbusvalues;

            ProtocolModBus.ProtocolModBus modRTU = protocol as ProtocolModBus.ProtocolModBus;

            ServiceModBusCfg serviceModBusCfg = service as ServiceModBusCfg;

            // If the value is not a CSectionContentAlarmsB30, the method returns code -2 without
            // any device access.
            CSectionContentAlarmsB30 alarmInstance = value as CSectionContentAlarmsB30;
            if (alarmInstance != null)
            {
                if (CheckTheAvailablityOfThisService(Cfg, Protocol))
                {
                    // One buffer is reused for all alarms. Every slot is overwritten on each pass,
                    // so nothing carries over from the previous alarm.
                    modbusvalues = new ushort[8];

                    int i = 0;
                    bool failed = false;
                    ICmdResult firstFailure = null;

                    // Each element is cast to CEN50160AlarmB30, so an element of another alarm
                    // type throws InvalidCastException. An empty list leaves result null.
                    foreach (CEN50160AlarmB30 alarm in alarmInstance.Alarms)
                    {
                        // The unlock is repeated before every alarm. If it fails, that alarm's
                        // write and save are skipped, the unlock result becomes the alarm's
                        // result, and the loop continues with the next alarm.
                        result = UnlockRegister(s_dev_name, service, value, protocol);

                        if (result != null && result.Success)
                        {
                            modbusvalues[0] = (ushort)(alarm.Status == YesNoStatus.YES ? 0 : 1);
                            modbusvalues[1] = SetCriticality(alarm.Criticality);
                            modbusvalues[2] = SetAcknowledgementMethod(alarm.AcknowledgementMethod);
                            modbusvalues[3] = SetInputForAcknowlegement(alarm.InputAcknowledgement);
                            modbusvalues[4] = SetOutputForReport(alarm.OutputReport);
                            modbusvalues[5] = SetEventAlarmType(alarm.EventType);
                            modbusvalues[6] = (ushort)alarm.StartupDelay;
                            modbusvalues[7] = (ushort)alarm.DropoutDelay;

                            // Alarm i is written at Address + 10·i, which matches the read layout.
                            // Example: with Address 200, the third alarm (i = 2) goes to 220.
                            result = modRTU.Write(s_dev_name, serviceModBusCfg, (ushort)(m_Address + i * (10)), modbusvalues);

                            // The save runs only after the eight registers were written
                            // successfully.
                            if (result != null && result.Success)
                                result = SaveRegister(s_dev_name, service, value, protocol);
                        }

                        // A null result also counts as a failure. Because firstFailure then holds
                        // null, the method returns null in that case.
                        if (!failed && (result == null || !result.Success))
                        {
                            failed = true;
                            firstFailure = result;
                        }

                        // Extra alarms beyond m_NumberofAlarms are ignored. The first failing
                        // alarm's result is returned, otherwise the last alarm's result.
                        i++;
                        // If m_NumberofAlarms is 0, i never equals it after the increment, so
                        // every alarm in the list is written.
                        if (i == m_NumberofAlarms)
                        {
                            break;
                        }
                    }

                    if (failed)
                    {
                        result = firstFailure;
                    }
                }
                else
                {
                    result = new CmdResult(s_dev_name, serviceModBusCfg.ServiceName,
                                            -2);
                }
            }
            else
            {
                result = new CmdResult(s_dev_name, serviceModBusCfg.ServiceName,
                                        -2);
            }

            return result;
        }

        /// <summary>
        /// Function to set Alarm type
        /// </summary>
        /// <param name="alarmType">Eventtype</param>
        /// <returns>Value</returns>
        private ushort SetEventAlarmType(EventType alarmType)
        {
            // Enum values outside these four cases keep 0, the same code as NONE.
            ushort value = 0;
            switch (alarmType)
            {
                case EventType.NONE:
                    value = 0;
                    break;

                case EventType.ALARM_ON_SS_DURATION:
                    value = 1;
                    break;

                case EventType.ALARM_ON_PARTICIPATION_ABNORMAL:
                    value = 2;
                    break;

                case EventType.ALARM_ON_PARTICIPATION_NORMAL:
                    value = 3;
                    break;

            }

            return value;
        }

    }
}
