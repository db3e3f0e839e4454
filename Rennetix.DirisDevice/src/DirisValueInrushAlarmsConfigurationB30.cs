/*
 * Reads and writes the inrush alarm settings of a DirisMeterB30 over Modbus. Each alarm uses a
 * block of eight registers, and the blocks are spaced ten registers apart starting at the
 * configured Address. Register 5 of each block holds a load number, converted by the
 * GetAlarmLoadNumber and SetAlarmLoadNumber pair; the other registers go through inherited Get and
 * Set helpers. A read rebuilds the CSectionContentAlarmsB30 list with one CInrushAlarmB30 per
 * alarm. A write unlocks, writes and saves each alarm in turn and keeps the first failure. Both
 * directions depend on a JBus version check that uses the SupportedJBusVersion attribute.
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
    /// DirisMeterB30 Inrush Alarms Configuration
    /// </summary>
    public class DirisValueInrushAlarmsConfigurationB30 : DirisValueAlarmsConfigurationB30
    {
        /// <summary>
        /// AcknowledgementMethodString
        /// </summary>
        protected const string AcknowledgementMethodString = "Acknowledgment_";

        /// <summary>
        /// Supported J bus version string
        /// </summary>
        protected const string XML_ATTR_SUPPORTED_JBUS_VERSION = "SupportedJBusVersion";

        /// <summary>
        /// Supported J bus version value
        /// </summary>
        protected ushort m_SupportedJbusVersion;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="xml_node_param">xml node</param>
        public DirisValueInrushAlarmsConfigurationB30(XElement xml_node_param) : base(xml_node_param)
        {

            // ReadServiceForced casts m_serviceValue to CSectionContentAlarmsB30 and dereferences
            // it at once, so this assignment must stay of that type.
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CSectionContentAlarmsB30();

            if (xml_node_param != null)
            {
                // This runs after the base constructor, which has already parsed Address and
                // Length from the same node.
                XAttribute attr = xml_node_param.Attribute(XML_ATTR_SUPPORTED_JBUS_VERSION);
                if (attr != null)
                {
                    // A missing attribute leaves the version at 0. A failed parse also sets it to
                    // 0, for example for "abc" or "70000".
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
        /// <param name="cacheParam">cache parameter</param>
        protected override void UpdateServiceValue(object cacheParam = null)
        {


        }

        /// <summary>
        /// Common function to check the availablity of this service
        /// </summary>
        /// <param name="serviceCfg">service cfg</param>
        /// <param name="protocol">protocol</param>
        /// <returns>result</returns>
        public override bool CheckTheAvailablityOfThisService(ServiceCfg serviceCfg, Protocol.Protocol protocol)
        {
            // The check uses this instance's Cfg and Protocol with the configured version. The
            // serviceCfg and protocol arguments are ignored.
            return DirisValueCommonUtilityFunctions.CheckTheAvailablityByJBusVersion(Cfg, Protocol, m_SupportedJbusVersion);
        }

        /// <summary>
        /// Function to read inrush alarms service of DirisB30
        /// </summary>
        /// <param name="s_dev_name">device name</param>
        /// <param name="param">parameter</param>
        /// <returns>result</returns>
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult result;
            ushort[] modbusvalues;
            bool readerror = false;

            // modRTU is used without a null check in the loop, so Protocol must be a
            // ProtocolModBus when the service is available.
            ProtocolModBus.ProtocolModBus modRTU = Protocol as ProtocolModBus.ProtocolModBus;

            CSectionContentAlarmsB30 alarmInstance = m_serviceValue as CSectionContentAlarmsB30;
            // The list is replaced before the availability check. An unavailable service therefore
            // leaves an empty list, and a failed read leaves only the alarms decoded before it.
            alarmInstance.Alarms = new List<CAlarmB30>();

            int i = 0;

            ushort registerAddress = m_Address;

            if (CheckTheAvailablityOfThisService(Cfg, Protocol))
            {
                // Each pass reads m_Length registers and indexes 0 to 7, so Length must be at
                // least 8. Example: Address 300 and four alarms read from 300, 310, 320 and 330.
                for (i = 0; i < m_NumberofAlarms; i++)
                {
                    modbusvalues = modRTU.ReadOperation(registerAddress, m_Length);
                    if (modbusvalues != null)
                    {
                        // Register 0 equal to 0 means enabled (YES), and any other value means NO.
                        // Register 5 is decoded as a load number rather than an event type.
                        CInrushAlarmB30 inrushAlarm = new CInrushAlarmB30();

                        // Read the disable or enable bit for the alarm
                        inrushAlarm.Status = modbusvalues[0] == 0 ? YesNoStatus.YES : YesNoStatus.NO;
                        // Read the Alarm criticality bit set
                        inrushAlarm.Criticality = GetCriticality(modbusvalues[1]);
                        // Read the acknowlegement type
                        inrushAlarm.AcknowledgementMethod = GetAcknowledgementMethod(modbusvalues[2]);
                        // Get the input for acknowlege
                        inrushAlarm.InputAcknowledgement = GetInputForAcknowlegement(modbusvalues[3]);
                        // Get the output for report
                        inrushAlarm.OutputReport = GetOutputForReport(modbusvalues[4]);
                        // Get the alarm Load number
                        inrushAlarm.Load = GetAlarmLoadNumber(modbusvalues[5]);
                        // Get the start delay
                        inrushAlarm.StartupDelay = modbusvalues[6];
                        // Get the drop off delay
                        inrushAlarm.DropoutDelay = modbusvalues[7];

                        // Set the acknowlegement
                        inrushAlarm.AvailableAcknowledgementMethod = GetAvailableAcknowlegement();
                        // Set the input
                        inrushAlarm.AvailableInputList = GetAvailableInputsForAcknowlegement(Cfg, modRTU);
                        // Set the output
                        inrushAlarm.AvailableOutputList = GetAvailableOutputForReport(Cfg, modRTU);
                        // Set No of input
                        inrushAlarm.NoOfDeviceInput = m_NoOfDeviceInput;
                        // Set No of output
                        inrushAlarm.NoOfDeviceOutput = m_NoOfDeviceOutput;

                        // Alarms are added in register order, so list index i corresponds to the
                        // block at Address + 10·i, which WriteServiceForced relies on.
                        alarmInstance.Alarms.Add(inrushAlarm);
                    }
                    else
                    {
                        // The first null read ends the loop, and later blocks are not read.
                        readerror = true;
                        break;
                    }

                    // The ushort cast wraps past 65535; for example, 65532 + 10 becomes 6.
                    registerAddress = (ushort)(registerAddress + ((ushort)0x000A));
                }

                if (!readerror)
                {
                    // Success returns this.ServiceValue as the payload after all m_NumberofAlarms
                    // blocks were decoded.
                    result = new CmdResultOK(s_dev_name, Cfg.ServiceName, this.ServiceValue);
                }
                else
                {
                    // A read failure and an unavailable service give the same code -4 and text, so
                    // the result does not show which one happened.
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
            // The temporary CAlarmB30 only holds the list while it is built. Each entry's id is
            // the prefix plus the enum name, for example "Acknowledgment_OPEN_AND_ACKNOWDEMENT",
            // paired with the enum's ushort value.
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
        /// Get the alarm load number
        /// </summary>
        /// <param name="value">ushort value</param>
        /// <returns>load number</returns>
        private LoadNumber GetAlarmLoadNumber(ushort value)
        {
            // Values 0 to 3 map to No_1 to No_4, and 0xFF maps to Max. Any other value, such as 7,
            // also falls back to Max through the initial assignment.
            LoadNumber loadNumber = LoadNumber.Max;

            switch (value)
            {
                case 0x0:
                    loadNumber = LoadNumber.No_1;
                    break;

                case 0x1:
                    loadNumber = LoadNumber.No_2;
                    break;

                case 0x2:
                    loadNumber = LoadNumber.No_3;
                    break;

                case 0x3:
                    loadNumber = LoadNumber.No_4;
                    break;

                case 0xFF:
                    loadNumber = LoadNumber.Max;
                    break;
            }

            return loadNumber;
        }


        /// <summary>
        /// Write inrush alarms service of DirisMeterB30
        /// </summary>
        /// <param name="s_dev_name">device name</param>
        /// <param name="service">service configuration</param>
        /// <param name="value">value</param>
        /// <param name="protocol">protocol</param>
        /// <returns>result</returns>
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult result = null;
            ushort[] modbusvalues;

            ProtocolModBus.ProtocolModBus modRTU = protocol as ProtocolModBus.ProtocolModBus;

            ServiceModBusCfg serviceModBusCfg = service as ServiceModBusCfg;

            // A value that is not a CSectionContentAlarmsB30 gives code -2, and nothing is sent to
            // the device.
            CSectionContentAlarmsB30 alarmInstance = value as CSectionContentAlarmsB30;
            if (alarmInstance != null)
            {
                if (CheckTheAvailablityOfThisService(Cfg, Protocol))
                {
                    // The one buffer is refilled for every alarm. All eight slots are overwritten
                    // each pass, so no value remains from the previous alarm.
                    modbusvalues = new ushort[8];

                    int i = 0;
                    ICmdResult firstError = null;

                    // Elements are cast to CInrushAlarmB30, so another alarm type in the list
                    // throws InvalidCastException. An empty list leaves result null, and null is
                    // returned.
                    foreach (CInrushAlarmB30 alarm in alarmInstance.Alarms)
                    {
                        // The device is unlocked again before each alarm. A failed unlock skips
                        // this alarm's write and save but does not stop the loop.
                        result = UnlockRegister(s_dev_name, service, value, protocol);

                        if (result != null && result.Success)
                        {
                            modbusvalues[0] = (ushort)(alarm.Status == YesNoStatus.YES ? 0 : 1);
                            modbusvalues[1] = SetCriticality(alarm.Criticality);
                            modbusvalues[2] = SetAcknowledgementMethod(alarm.AcknowledgementMethod);
                            modbusvalues[3] = SetInputForAcknowlegement(alarm.InputAcknowledgement);
                            modbusvalues[4] = SetOutputForReport(alarm.OutputReport);
                            // SetAlarmLoadNumber inverts GetAlarmLoadNumber: a load read as No_3
                            // from value 2 is written back as 2, and Max is written as 0xFF.
                            modbusvalues[5] = SetAlarmLoadNumber(alarm.Load);
                            modbusvalues[6] = (ushort)alarm.StartupDelay;
                            modbusvalues[7] = (ushort)alarm.DropoutDelay;

                            // The ushort cast wraps the address past 65535. The first failing
                            // alarm's result is kept.
                            result = modRTU.Write(s_dev_name, serviceModBusCfg, (ushort)(m_Address + i * (10)), modbusvalues);
                            
                            // The save runs only when the eight-register write succeeded.
                            if (result != null && result.Success)
                                result = SaveRegister(s_dev_name, service, value, protocol);
                        }

                        // Only non-null failures are recorded. If every failure came back as null,
                        // the last alarm's result is returned instead, and that result may itself
                        // be null.
                        if (firstError == null && result != null && !result.Success)
                            firstError = result;

                        i++;
                        // If m_NumberofAlarms is 0, i never equals it after the increment, so the
                        // whole list is written. Otherwise, alarms beyond that count are skipped.
                        if (i == m_NumberofAlarms)
                        {
                            break;
                        }
                    }

                    if (firstError != null)
                        result = firstError;

                }
                else
                {
                    // An unavailable service returns code -2 before any unlock is attempted.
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
        /// Set the alarm load number
        /// </summary>
        /// <param name="alarmType">load number</param>
        /// <returns>ushort value</returns>
        private ushort SetAlarmLoadNumber(LoadNumber alarmType)
        {
            // The 0xFF default means any LoadNumber value not listed below is written as 0xFF, the
            // same code as Max.
            ushort value = 0xFF;
            switch (alarmType)
            {
                case LoadNumber.No_1:
                    value = 0x0;
                    break;

                case LoadNumber.No_2:
                    value = 0x1;
                    break;

                case LoadNumber.No_3:
                    value = 0x2;
                    break;

                case LoadNumber.No_4:
                    value = 0x3;
                    break;

                case LoadNumber.Max:
                    value = 0xFF;
                    break;
            }

            return value;


        }

    }
}
