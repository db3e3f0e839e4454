/*
 * Reads and writes a device's system alarm configuration over Modbus as a run of 8-register
 * blocks, one block per alarm, starting at m_Address. The constructor takes an optional supported
 * JBUS version from the XML node. Both ReadServiceForced and WriteServiceForced first check
 * CheckTheAvailablityOfThisService, which tests the connection against that version. Reading walks
 * m_NumberofAlarms blocks at consecutive addresses and decodes each into a CSystemAlarmB30 that
 * carries its option lists. Writing encodes each alarm back into 8 registers and wraps every block
 * write in an unlock and a save, with the alarm's position in the list picking its block address.
 */
using Rennetix.Protocol;
using Rennetix.Services;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    public class DirisValueSystemAlarmsConfigurationNewA40 : DirisValueSystemAlarmsConfigurationB30
    {
        #region constructors

        /// <summary>
        /// Parses the XML attribute into m_SupportedJbusVersion. A value that fails to parse leaves
        /// the field at 0, because ushort.TryParse writes 0 on failure. A missing attribute or a
        /// null node leaves the field as it was before this body ran.
        /// </summary>
        public DirisValueSystemAlarmsConfigurationNewA40(XElement xml_node_param) : base(xml_node_param)
        {
            if (xml_node_param != null)
            {
                XAttribute attribute = xml_node_param.Attribute(XML_ATTR_SUPPORTED_JBUS_VERSION);

                if (attribute != null)
                {
                    if (!ushort.TryParse(attribute.Value, out m_SupportedJbusVersion))
                    {
                        // nothing by the moment
                    }
                }
                else
                {
                    // nothing by the moment
                }
            }
            else
            {
                // nothing by the moment
            }

            // Replaces the base's values with a Modbus value list and an alarm-section container.
            // ReadServiceForced casts m_serviceValue to CSectionContentAlarmsB30, so it depends on
            // this assignment.
            m_protoValue = new Rennetix.ProtocolModBus.ModBusValueList();
            m_serviceValue = new CSectionContentAlarmsB30();
        }

        #endregion

        /// <summary>
        /// Empty override, so nothing is refreshed through this path; the alarm list is rebuilt
        /// only by ReadServiceForced.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
        }

        #region Mandatory Interfaces DeviceProxy
        /// <summary>
        /// Ignores both parameters and checks this instance's own Cfg and Protocol against
        /// m_SupportedJbusVersion.
        /// </summary>
        public override bool CheckTheAvailablityOfThisService(ServiceCfg serviceCfg, Protocol.Protocol protocol)
        {
            return DirisValueCommonUtilityFunctions.CheckTheAvailablityByJBusVersion(Cfg, Protocol, m_SupportedJbusVersion);
        }

        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult cmdResult;
            ushort[] datareadFirstBlock;
            bool error = false;

            Rennetix.ProtocolModBus.ProtocolModBus protocolModbus = Protocol as Rennetix.ProtocolModBus.ProtocolModBus;
            CSectionContentAlarmsB30 serviceValue = m_serviceValue as CSectionContentAlarmsB30;

            // A fresh list on every call keeps alarms from an earlier read from piling up. If a
            // later block fails, the alarms decoded before it stay in this list even though the
            // call reports failure.
            serviceValue.Alarms = new List<CAlarmB30>();

            ushort ushortAddress = m_Address;

            if (CheckTheAvailablityOfThisService(Cfg, Protocol))
            {
                // Reads m_Length registers per block. The decoding below indexes registers 0 to 7,
                // so each read must return at least 8 values.
                for (int i = 0; i < m_NumberofAlarms; i++)
                {
                    datareadFirstBlock = protocolModbus.ReadOperation(ushortAddress, m_Length, null);

                    if (datareadFirstBlock != null)
                    {
                        // Register 0 is inverted: 0 gives yesNo1 and any other value gives yesNo0,
                        // the reverse of how WriteServiceForced encodes Status. Registers 1 to 5
                        // go through the base's decoders, and 6 and 7 are copied as the delays.
                        // The option lists and device input and output counts are attached to
                        // every alarm.
                        CSystemAlarmB30 cSystemAlarm = new CSystemAlarmB30
                        {
                            Status = (datareadFirstBlock[0] == 0) ? YesNoStatus.yesNo1 : YesNoStatus.yesNo0,
                            Criticality = GetCriticality(datareadFirstBlock[1]),
                            AcknowledgementMethod = GetAcknowledgementMethod(datareadFirstBlock[2]),
                            InputAcknowledgement = GetInputForAcknowlegement(datareadFirstBlock[3]),
                            OutputReport = GetOutputForReport(datareadFirstBlock[4]),
                            AlarmType = GetSystemAlarmType(datareadFirstBlock[5]),
                            StartupDelay = datareadFirstBlock[6],
                            DropoutDelay = datareadFirstBlock[7],
                            AvailableAcknowledgementMethod = GetAvailableAcknowlegementMethod(),
                            AvailableSystemAlarms = GetAvailableSystemAlarmTypes(),
                            AvailableInputList = GetAvailableInputs(),
                            AvailableOutputList = GetAvailableOutputs(),
                            NoOfDeviceInput = m_NoOfDeviceInput,
                            NoOfDeviceOutput = m_NoOfDeviceOutput
                        };

                        serviceValue.Alarms.Add(cSystemAlarm as CAlarmB30);
                    }
                    else
                    {
                        // A null read stops the loop at once, so no later blocks are tried.
                        error = true;
                        break;
                    }

                    // Each alarm takes 8 registers, so with m_Address = 100 the blocks are read at
                    // 100, 108, 116 and so on.
                    ushortAddress += 8;
                }

                if (!error)
                {
                    cmdResult = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
                }
                else
                {
                    cmdResult = new CmdResult(s_dev_name, Cfg.ServiceName, -4, string.Format("Unable to read the data"));
                }
            }
            else
            {
                // An unavailable service gets the same code -4 and message as a failed read.
                cmdResult = new CmdResult(s_dev_name, Cfg.ServiceName, -4, string.Format("Unable to read the data"));
            }

            return cmdResult;
        }

        /// <summary>
        /// Input choices are NotAvailable plus three inputs, each string id being
        /// m_InputEnumToStringIdPrefix followed by the enum name.
        /// </summary>
        protected virtual IList<EnumValue> GetAvailableInputs()
        {
            List<EnumValue> listValues = new List<EnumValue>();

            listValues.Add(new EnumValue { Value = (int)Inputs.NotAvailable, EnumStringId = m_InputEnumToStringIdPrefix + Inputs.NotAvailable.ToString() });
            listValues.Add(new EnumValue { Value = (int)Inputs.Input1, EnumStringId = m_InputEnumToStringIdPrefix + Inputs.Input1.ToString() });
            listValues.Add(new EnumValue { Value = (int)Inputs.Input2, EnumStringId = m_InputEnumToStringIdPrefix + Inputs.Input2.ToString() });
            listValues.Add(new EnumValue { Value = (int)Inputs.Input3, EnumStringId = m_InputEnumToStringIdPrefix + Inputs.Input3.ToString() });

            return listValues;
        }

        /// <summary>
        /// Output choices are NotAvailable plus two outputs, named the same way with the output
        /// prefix.
        /// </summary>
        protected virtual IList<EnumValue> GetAvailableOutputs()
        {
            List<EnumValue> listValues = new List<EnumValue>();

            listValues.Add(new EnumValue { Value = (int)Outputs.NotAvailable, EnumStringId = m_OutputEnumToStringIdPrefix + Outputs.NotAvailable.ToString() });
            listValues.Add(new EnumValue { Value = (int)Outputs.Output1, EnumStringId = m_OutputEnumToStringIdPrefix + Outputs.Output1.ToString() });
            listValues.Add(new EnumValue { Value = (int)Outputs.Output2, EnumStringId = m_OutputEnumToStringIdPrefix + Outputs.Output2.ToString() });

            return listValues;
        }

        /// <summary>
        /// Offers five alarm types, noSystemAlarm and four others, each id being SystemAlarmTypeStr
        /// plus the enum name.
        /// </summary>
        protected override IList<EnumValue> GetAvailableSystemAlarmTypes()
        {
            List<EnumValue> listValues = new List<EnumValue>();

            listValues.Add(new EnumValue { Value = (int)SystemAlarmType.noSystemAlarm, EnumStringId = SystemAlarmTypeStr + SystemAlarmType.noSystemAlarm.ToString() });
            listValues.Add(new EnumValue { Value = (int)SystemAlarmType.phaseOverloadL1, EnumStringId = SystemAlarmTypeStr + SystemAlarmType.phaseOverloadL1.ToString() });
            listValues.Add(new EnumValue { Value = (int)SystemAlarmType.phaseOverloadL2, EnumStringId = SystemAlarmTypeStr + SystemAlarmType.phaseOverloadL2.ToString() });
            listValues.Add(new EnumValue { Value = (int)SystemAlarmType.phaseOverloadL3, EnumStringId = SystemAlarmTypeStr + SystemAlarmType.phaseOverloadL3.ToString() });
            listValues.Add(new EnumValue { Value = (int)SystemAlarmType.reversePowerFlow, EnumStringId = SystemAlarmTypeStr + SystemAlarmType.reversePowerFlow.ToString() });

            return listValues;
        }

        /// <summary>
        /// Three acknowledgement choices: automatic, manual and by input.
        /// </summary>
        protected override IList<EnumValue> GetAvailableAcknowlegementMethod()
        {
            List<EnumValue> listValues = new List<EnumValue>();

            listValues.Add(new EnumValue { Value = (int)Acknowledgment.automatic, EnumStringId = AcknowledgementMethodString + Acknowledgment.automatic.ToString() });
            listValues.Add(new EnumValue { Value = (int)Acknowledgment.manual, EnumStringId = AcknowledgementMethodString + Acknowledgment.manual.ToString() });
            listValues.Add(new EnumValue { Value = (int)Acknowledgment.by_input, EnumStringId = AcknowledgementMethodString + Acknowledgment.by_input.ToString() });

            return listValues;
        }

        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult cmdResult = null;
            ushort[] datawrite;

            Rennetix.ProtocolModBus.ProtocolModBus protocolModbus = protocol as Rennetix.ProtocolModBus.ProtocolModBus;
            Rennetix.ProtocolModBus.ServiceModBusCfg serviceModbus = service as Rennetix.ProtocolModBus.ServiceModBusCfg;

            // A value of any other type gives null here and leads to code -2.
            CSectionContentAlarmsB30 serviceValue = value as CSectionContentAlarmsB30;

            if (serviceValue != null)
            {
                if (CheckTheAvailablityOfThisService(Cfg, Protocol))
                {
                    // One buffer is reused for every alarm, and all 8 entries are overwritten on
                    // each pass.
                    datawrite = new ushort[8];

                    int count = 0;
                    bool failed = false;
                    ICmdResult firstFailure = null;

                    // The foreach casts each element of Alarms to CSystemAlarmB30. With an empty
                    // list the body never runs and the method returns null.
                    foreach (CSystemAlarmB30 alarm in serviceValue.Alarms)
                    {
                        // The unlock is repeated before every alarm. If it fails, the write and
                        // save are skipped and the unlock's result is what gets recorded as a
                        // failure.
                        cmdResult = UnlockRegister(s_dev_name, service, value, protocol);

                        if (cmdResult != null && cmdResult.Success)
                        {
                            // Inverse of the read mapping: yesNo1 is stored as 0, anything else as
                            // 1.
                            datawrite[0] = (ushort)((alarm.Status == YesNoStatus.yesNo1) ? 0 : 1);
                            datawrite[1] = SetCriticality(alarm.Criticality);
                            datawrite[2] = SetAcknowledgementMethod(alarm.AcknowledgementMethod);
                            datawrite[3] = SetInputForAcknowlegement(alarm.InputAcknowledgement);
                            datawrite[4] = SetOutputForReport(alarm.OutputReport);
                            datawrite[5] = SetSystemAlarmType(alarm.AlarmType);
                            datawrite[6] = (ushort)alarm.StartupDelay;
                            datawrite[7] = (ushort)alarm.DropoutDelay;

                            // The address comes from the alarm's position in the list, so the
                            // third alarm (count 2) goes to m_Address + 16.
                            cmdResult = protocolModbus.Write(s_dev_name, serviceModbus, (ushort)(m_Address + count * 8), datawrite);

                            // The save only runs after a successful write. The final result
                            // reflects the first failing alarm, otherwise the last alarm processed.
                            if (cmdResult != null && cmdResult.Success)
                                cmdResult = SaveRegister(s_dev_name, service, value, protocol);
                        }

                        // Only the first failure is kept, and later alarms are still written after
                        // it.
                        if (!failed && (cmdResult == null || !cmdResult.Success))
                        {
                            failed = true;
                            firstFailure = cmdResult;
                        }

                        // Every processed entry counts, so at most m_NumberofAlarms blocks are
                        // written and any further alarms are ignored.
                        if (++count == m_NumberofAlarms) //no more availables systemalarmtypes for Diris A40 new
                        {
                            break;
                        }
                    }

                    if (failed)
                    {
                        cmdResult = firstFailure;
                    }
                }
                else
                {
                    // Code -2 covers both an unavailable service and a value of the wrong type.
                    cmdResult = new CmdResult(s_dev_name, serviceModbus.ServiceName, -2);
                }
            }
            else
            {
                cmdResult = new CmdResult(s_dev_name, serviceModbus.ServiceName, -2);
            }

            return cmdResult;
        }
        #endregion
    }
}
