/*
 * Reads and writes the system alarm slots of a device section over Modbus. Each slot is a block of
 * registers, and the slots start at m_Address and are spaced 10 registers apart. Before reading or
 * writing, the service is checked against the JBus version taken from the SupportedJBusVersion XML
 * attribute, and an error code is returned when that check fails. Reads build one CSystemAlarmB30
 * per slot together with its selectable inputs, outputs, acknowledgement methods and alarm types.
 * Writes unlock, write and save each slot in turn.
 */
using System;
using Rennetix.Device;
using Rennetix.Protocol;
using System.Xml.Linq;
using Rennetix.Services;
using Rennetix.ProtocolModBus;
using System.Collections.Generic;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Sstem Alarms on Section
    /// </summary>
    public class DirisValueSystemAlarmsConfigurationB30 : DirisValueAlarmsConfigurationB30
    {
        protected const string XML_ATTR_SUPPORTED_JBUS_VERSION = "SupportedJBusVersion";
        /// <summary>
        /// Attribute value for supported JBUS Version
        /// </summary>
        protected ushort m_SupportedJbusVersion = 0;

        /// <summary>
        /// string for Acknowledgement method
        /// </summary>
        protected const string AcknowledgementMethodString = "Acknowledgment_";

        /// <summary>
        /// string for System alarm type
        /// </summary>
        protected string SystemAlarmTypeStr = "SystemAlarmType_";
        /// <summary>
        /// Constructer
        /// </summary>
        /// <param name="xml_node_param">Xml element</param>
        public DirisValueSystemAlarmsConfigurationB30(XElement xml_node_param)
            : base( xml_node_param)
        {
            // A missing or unparsable attribute leaves m_SupportedJbusVersion at 0, because
            // TryParse writes 0 on failure.
            if (xml_node_param != null)
            {
                XAttribute attr = xml_node_param.Attribute(XML_ATTR_SUPPORTED_JBUS_VERSION);
                if(attr != null)
                {
                    if (!UInt16.TryParse(attr.Value, out m_SupportedJbusVersion ))
                    {
                    }
                }
                else
                {}
            }
            else
            {}
            // These assignments run after the base constructor, so these are the protocol and
            // service value objects this class works with.
            this.m_protoValue = new ModBusValueList();
            this.m_serviceValue = new CSectionContentAlarmsB30();
        }
         /// <summary>
        /// THis function will update the service value.
        /// </summary>
        /// <param name="cacheParam"></param>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            
        }
        /// <summary>
        /// This function will check the JBUs version of the protocol
        /// support this service.
        /// </summary>
        /// <param name="serviceCfg">Service Configuration</param>
        /// <param name="protocol">Protocol</param>
        /// <returns>true if it support,false if it not.</returns>
        public override bool CheckTheAvailablityOfThisService(ServiceCfg serviceCfg, Protocol.Protocol protocol)
        {
            // The arguments are not consulted; the check uses this value's own Cfg and Protocol
            // together with the version read from XML.
            return DirisValueCommonUtilityFunctions.CheckTheAvailablityByJBusVersion(
                                Cfg, Protocol, m_SupportedJbusVersion);
        }
        /// <summary>
        /// Read the System alarm from the protocol 
        /// </summary>
        /// <param name="s_dev_name">device name</param>
        /// <param name="param">object</param>
        /// <returns>command result</returns>
        public override ICmdResult ReadServiceForced(string s_dev_name, Object param)
        {
            ICmdResult res;
            ushort[] buf;
            bool read_error = false;

            ProtocolModBus.ProtocolModBus protocol = (ProtocolModBus.ProtocolModBus)Protocol;
            
            CSectionContentAlarmsB30 alarm = (CSectionContentAlarmsB30)ServiceValue;
            // The list is replaced before reading. After a failed read it holds only the alarms
            // decoded before the failure, and it stays empty when the service is unavailable.
            alarm.Alarms = new List<CAlarmB30>();            
            
            ushort address = m_Address;
            if (CheckTheAvailablityOfThisService(Cfg, Protocol))
            {
                // Each slot is read with its own request. For example, with m_Address 1000 and
                // three alarms, the reads start at 1000, 1010 and 1020, each m_Length registers
                // long.
                for (int i = 0; i < m_NumberofAlarms; i++)
                {
                    buf = protocol.ReadOperation(address, m_Length);
                    if (buf != null)
                    {
                        CSystemAlarmB30 systemAlarm = new CSystemAlarmB30();
                        // Status is inverted on the device: register value 0 means the alarm is
                        // enabled (YES), and any other value means NO.
                        systemAlarm.Status = buf[0] == 0 ? YesNoStatus.YES : YesNoStatus.NO;
                        systemAlarm.Criticality = GetCriticality(buf[1]);
                        systemAlarm.AcknowledgementMethod = GetAcknowledgementMethod(buf[2]);
                        systemAlarm.InputAcknowledgement = GetInputForAcknowlegement(buf[3]);
                        systemAlarm.OutputReport = GetOutputForReport(buf[4]);
                        systemAlarm.AlarmType = GetSystemAlarmType(buf[5]);
                        systemAlarm.StartupDelay = (double)buf[6];
                        systemAlarm.DropoutDelay = (double)buf[7];
                        // The choice lists are fetched again for every slot and attached to each
                        // alarm individually.
                        systemAlarm.AvailableInputList = GetAvailableInputsForAcknowlegement(Cfg, protocol);
                        systemAlarm.AvailableOutputList = GetAvailableOutputForReport(Cfg, protocol);
                        systemAlarm.AvailableAcknowledgementMethod = GetAvailableAcknowlegementMethod();
                        systemAlarm.AvailableSystemAlarms = GetAvailableSystemAlarmTypes();
                        systemAlarm.NoOfDeviceInput = m_NoOfDeviceInput;
                        systemAlarm.NoOfDeviceOutput = m_NoOfDeviceOutput;
                        alarm.Alarms.Add(systemAlarm);
                    }
                    else
                    {
                        // The first failed read stops the loop, and later slots are not attempted.
                        read_error = true;
                        break;
                    }
                    // The ushort cast wraps, so an address that passes 65535 continues from 0.
                    address = (ushort)(address + 10);
                }
                if (!read_error)
                {
                    res = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
                }
                else
                {
                    res = new CmdResult(s_dev_name, Cfg.ServiceName, -4, string.Format("Unable to read the data"));
                }
            }
            else
            {
                // An unsupported JBus version reports the same -4 code and message as a read
                // failure.
                res = new CmdResult(s_dev_name, Cfg.ServiceName, -4, string.Format("Unable to read the data"));
            }
            return res;
        }
        /// <summary>
        /// This function will return the list of possible
        /// System alarm types
        /// </summary>
        /// <returns>List of possible System alarm types</returns>
        protected virtual IList<EnumValue> GetAvailableSystemAlarmTypes()
        {
            // Each entry pairs the enum's numeric value with a string id built from the prefix and
            // the enum name, for example SystemAlarmType_CutOff. The method is virtual, so a
            // subclass can offer a different set.
            List<EnumValue> res = new List<EnumValue>();

            res.Add(new EnumValue { Value = (int)SystemAlarmType.CutOff, EnumStringId = SystemAlarmTypeStr + SystemAlarmType.CutOff.ToString() } );
            res.Add(new EnumValue { Value = (int)SystemAlarmType.Dip, EnumStringId = SystemAlarmTypeStr + SystemAlarmType.Dip.ToString() } );
            res.Add(new EnumValue { Value = (int)SystemAlarmType.LowVoltage, EnumStringId = SystemAlarmTypeStr + SystemAlarmType.LowVoltage.ToString() } );
            res.Add(new EnumValue { Value = (int)SystemAlarmType.OverVoltage, EnumStringId = SystemAlarmTypeStr + SystemAlarmType.OverVoltage.ToString() } );
            res.Add(new EnumValue { Value = (int)SystemAlarmType.Swell, EnumStringId = SystemAlarmTypeStr + SystemAlarmType.Swell.ToString() } );
            return res;
        }

        /// <summary>
        /// This function will return the list of possible 
        /// acknowledgement methods for the alarms.
        /// </summary>
        /// <returns>List of acknowledgement methods.</returns>
        protected virtual IList<EnumValue> GetAvailableAcknowlegementMethod()
        {
            List<EnumValue> res = new List<EnumValue>();

            // The string ids follow the same prefix-plus-name pattern, for example
            // Acknowledgment_Manual.
            res.Add(new EnumValue { Value = (int)Acknowledgment.Automatic, EnumStringId = AcknowledgementMethodString + Acknowledgment.Automatic.ToString() } );
            res.Add(new EnumValue { Value = (int)Acknowledgment.Manual, EnumStringId = AcknowledgementMethodString + Acknowledgment.Manual.ToString() } );
            res.Add(new EnumValue { Value = (int)Acknowledgment.Latch, EnumStringId = AcknowledgementMethodString + Acknowledgment.Latch.ToString() });
            return res;
        }

        /// <summary>
        /// Write the System alarm to the protocol
        /// </summary>
        /// <param name="s_dev_name">device name</param>
        /// <param name="service">service configuration</param>
        /// <param name="value">value</param>
        /// <param name="protocol">protocl</param>
        /// <returns>command result</returns>
        public override ICmdResult WriteServiceForced(string s_dev_name,
            ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult res = null;
            ushort[] buf;

            ProtocolModBus.ProtocolModBus protocol_c = (ProtocolModBus.ProtocolModBus)protocol;
            ServiceModBusCfg service_c = (ServiceModBusCfg)service;
            CSectionContentAlarmsB30 cvalue = (CSectionContentAlarmsB30)value;

            if (cvalue != null)
            {
                if (CheckTheAvailablityOfThisService(Cfg, Protocol))
                {
                    // One buffer is reused for every slot; all eight registers are overwritten
                    // before each write.
                    buf = new ushort[8];
                    int i = 0;
                    bool failed = false;
                    ICmdResult firstFailure = null;

                    // Each element must be a CSystemAlarmB30, or the foreach cast throws
                    // InvalidCastException. With an empty list the loop never runs and res stays
                    // null, which is what is returned.
                    foreach (CSystemAlarmB30 a in cvalue.Alarms)
                    {
                        // Unlock, write and save are repeated for each slot; a failed unlock skips
                        // only that slot's write.
                        res = UnlockRegister(s_dev_name, service, value, protocol);
                        if ((res != null) && (res.Success))
                        {
                            // This reverses the read mapping: YES is stored as 0 and NO as 1.
                            buf[0] = (ushort)(a.Status == YesNoStatus.YES ? 0 : 1);
                            buf[1] = SetCriticality(a.Criticality);
                            buf[2] = SetAcknowledgementMethod(a.AcknowledgementMethod);
                            buf[3] = SetInputForAcknowlegement(a.InputAcknowledgement);
                            buf[4] = SetOutputForReport(a.OutputReport);
                            buf[5] = SetSystemAlarmType(a.AlarmType);
                            // The delays are truncated to whole register values, so 2.7 becomes 2.
                            buf[6] = (ushort)a.StartupDelay;
                            buf[7] = (ushort)a.DropoutDelay;
                            // Slot i is written to m_Address + i*10, matching the spacing used
                            // when reading.
                            res = protocol_c.Write(s_dev_name, service_c, (ushort)(m_Address + i * 10), buf);
                            if ((res != null) && (res.Success))
                                res = SaveRegister(s_dev_name, service, value, protocol);
                        }
                        // Only the first failure is kept. Later slots are still unlocked and
                        // written, so one failure does not stop the remaining alarms.
                        if (!failed && ((res == null) || (!res.Success)))
                        {
                            failed = true;
                            firstFailure = res;
                        }
                        //Only "MaxNumberOfSystemAlarms" can be configured
                        //even though the IO module supports more system alarms
                        //to write. Befor writing  no need to push more register value.
                        if(++i == m_NumberofAlarms)
                        {
                            // When m_NumberofAlarms is 0 the count check never matches, so every
                            // alarm in the list is written.
                            break;
                        }

                    }
                    if (failed)
                    {
                        res = firstFailure;
                    }
                }
                else
                {
                    // An unsupported JBus version gives the same -2 code as a null value.
                    res = new CmdResult(s_dev_name, service_c.ServiceName, -2);
                }
            }
            else
            {
                res = new CmdResult(s_dev_name, service_c.ServiceName, -2);
            }
            // The first failing alarm's result is returned, otherwise the last alarm's result.
            return res;
        }
    }
}
//EOF
