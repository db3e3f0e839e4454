/*
 * Profibus variant of the system alarm configuration. It keeps the same 8-register Modbus block
 * layout and JBUS-version check as the non-Profibus class but changes which alarms are returned
 * and where they are written. ReadServiceForced walks m_NumberofAlarms consecutive blocks and
 * drops any block whose decoded type is in GetNonAvailableSystemAlarms, so the returned list can
 * be shorter than the number of blocks read. WriteServiceForced does not use list position.
 * Instead, GetSystemAlarmsHelper maps each alarm's type to a fixed block index, and types without
 * one are skipped.
 */
using Rennetix.Protocol;
using Rennetix.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    public class DirisValueSystemAlarmsConfigurationNewA40Profibus : DirisValueSystemAlarmsConfigurationB30
    {
        #region constructors

        /// <summary>
        /// Same parsing as the non-Profibus class. An unparsable value sets m_SupportedJbusVersion
        /// to 0 through TryParse, and a missing attribute or a null node leaves it unchanged.
        /// </summary>
        public DirisValueSystemAlarmsConfigurationNewA40Profibus(XElement xml_node_param) : base(xml_node_param)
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

            // ReadServiceForced casts m_serviceValue to CSectionContentAlarmsB30 and relies on
            // this assignment.
            m_protoValue = new Rennetix.ProtocolModBus.ModBusValueList();
            m_serviceValue = new CSectionContentAlarmsB30();
        }

        #endregion

        /// <summary>
        /// Empty override; the alarm list is rebuilt only by ReadServiceForced.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
        }

        #region Mandatory Interfaces DeviceProxy
        /// <summary>
        /// Ignores its parameters and checks this instance's Cfg and Protocol against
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

            // Built once per call. Blocks of type unbalancedVoltage, thermalCapacityExceeded,
            // phaseInversion or inputStatusTransition are read but not returned.
            List<SystemAlarmType> nonAvailableSystemAlarms = GetNonAvailableSystemAlarms();

            // Reset on each call. After a failed read, the alarms decoded before the failure
            // remain here.
            serviceValue.Alarms = new List<CAlarmB30>();

            ushort ushortAddress = m_Address;

            SystemAlarmType typeOfAlarm = SystemAlarmType.noSystemAlarm;

            if (CheckTheAvailablityOfThisService(Cfg, Protocol))
            {
                for (int i = 0; i < m_NumberofAlarms; i++)
                {
                    datareadFirstBlock = protocolModbus.ReadOperation(ushortAddress, m_Length, null);

                    if (datareadFirstBlock != null)
                    {
                        // The type in register 5 is decoded first so the block can be filtered
                        // before anything else is built.
                        typeOfAlarm = GetSystemAlarmType(datareadFirstBlock[5]);

                        // A filtered block leaves no entry, so positions in Alarms need not match
                        // block indexes. WriteServiceForced finds each alarm's block from its type
                        // through GetSystemAlarmsHelper, not from its position.
                        if (!nonAvailableSystemAlarms.Contains(typeOfAlarm))
                        {
                            // Same decoding as the non-Profibus class, with register 0 = 0 giving
                            // yesNo1. The difference is that AvailableSystemAlarms comes from the
                            // seven-entry GetAvailableSystemAlarms, not from
                            // GetAvailableSystemAlarmTypes.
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
                                AvailableSystemAlarms = GetAvailableSystemAlarms(),
                                AvailableInputList = GetAvailableInputs(),
                                AvailableOutputList = GetAvailableOutputs(),
                                NoOfDeviceInput = m_NoOfDeviceInput,
                                NoOfDeviceOutput = m_NoOfDeviceOutput
                            };

                            serviceValue.Alarms.Add(cSystemAlarm as CAlarmB30);
                        }

                        // The address advances for every block read, filtered or not, so block i
                        // is read at m_Address + 8 * i.
                        ushortAddress += 8;
                    }
                    else
                    {
                        // A null read ends the loop, and the result is -4 even if some alarms were
                        // already decoded.
                        error = true;
                        break;
                    }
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
                // An unavailable service gives the same -4 as a failed read.
                cmdResult = new CmdResult(s_dev_name, Cfg.ServiceName, -4, string.Format("Unable to read the data"));
            }

            return cmdResult;
        }

        /// <summary>
        /// Input choices are NotAvailable plus three inputs.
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
        /// Output choices are NotAvailable plus two outputs.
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
        /// Six types: the five of the non-Profibus class plus phaseFailure. ReadServiceForced here
        /// does not call it and attaches GetAvailableSystemAlarms instead.
        /// </summary>
        protected override IList<EnumValue> GetAvailableSystemAlarmTypes()
        {
            List<EnumValue> listValues = new List<EnumValue>();

            listValues.Add(new EnumValue { Value = (int)SystemAlarmType.noSystemAlarm, EnumStringId = SystemAlarmTypeStr + SystemAlarmType.noSystemAlarm.ToString() });
            listValues.Add(new EnumValue { Value = (int)SystemAlarmType.phaseOverloadL1, EnumStringId = SystemAlarmTypeStr + SystemAlarmType.phaseOverloadL1.ToString() });
            listValues.Add(new EnumValue { Value = (int)SystemAlarmType.phaseOverloadL2, EnumStringId = SystemAlarmTypeStr + SystemAlarmType.phaseOverloadL2.ToString() });
            listValues.Add(new EnumValue { Value = (int)SystemAlarmType.phaseOverloadL3, EnumStringId = SystemAlarmTypeStr + SystemAlarmType.phaseOverloadL3.ToString() });
            listValues.Add(new EnumValue { Value = (int)SystemAlarmType.reversePowerFlow, EnumStringId = SystemAlarmTypeStr + SystemAlarmType.reversePowerFlow.ToString() });
            listValues.Add(new EnumValue { Value = (int)SystemAlarmType.phaseFailure, EnumStringId = SystemAlarmTypeStr + SystemAlarmType.phaseFailure.ToString() });

            return listValues;
        }

        /// <summary>
        /// Seven types: the six above plus inputStatusTransition. That type is also in
        /// GetNonAvailableSystemAlarms, so a read never returns an alarm of that type even though
        /// every returned alarm lists it as a choice. GetSystemAlarmsHelper gives it block 5, so an
        /// alarm of that type can still be written.
        /// </summary>
        private IList<EnumValue> GetAvailableSystemAlarms()
        {
            List<EnumValue> listValues = new List<EnumValue>();

            listValues.Add(new EnumValue { Value = (int)SystemAlarmType.noSystemAlarm, EnumStringId = SystemAlarmTypeStr + SystemAlarmType.noSystemAlarm.ToString() });
            listValues.Add(new EnumValue { Value = (int)SystemAlarmType.phaseOverloadL1, EnumStringId = SystemAlarmTypeStr + SystemAlarmType.phaseOverloadL1.ToString() });
            listValues.Add(new EnumValue { Value = (int)SystemAlarmType.phaseOverloadL2, EnumStringId = SystemAlarmTypeStr + SystemAlarmType.phaseOverloadL2.ToString() });
            listValues.Add(new EnumValue { Value = (int)SystemAlarmType.phaseOverloadL3, EnumStringId = SystemAlarmTypeStr + SystemAlarmType.phaseOverloadL3.ToString() });
            listValues.Add(new EnumValue { Value = (int)SystemAlarmType.reversePowerFlow, EnumStringId = SystemAlarmTypeStr + SystemAlarmType.reversePowerFlow.ToString() });
            listValues.Add(new EnumValue { Value = (int)SystemAlarmType.phaseFailure, EnumStringId = SystemAlarmTypeStr + SystemAlarmType.phaseFailure.ToString() });
            listValues.Add(new EnumValue { Value = (int)SystemAlarmType.inputStatusTransition, EnumStringId = SystemAlarmTypeStr + SystemAlarmType.inputStatusTransition.ToString() });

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

        /// <summary>
        /// Lists the types whose blocks ReadServiceForced drops. Of these, only
        /// inputStatusTransition has a slot in GetSystemAlarmsHelper; the other three map to -1 and
        /// are never written.
        /// </summary>
        private List<SystemAlarmType> GetNonAvailableSystemAlarms()
        {
            List<SystemAlarmType> listTypes = new List<SystemAlarmType>();

            listTypes.Add(SystemAlarmType.unbalancedVoltage);
            listTypes.Add(SystemAlarmType.thermalCapacityExceeded);
            listTypes.Add(SystemAlarmType.phaseInversion);
            listTypes.Add(SystemAlarmType.inputStatusTransition);

            return listTypes;
        }

        /// <summary>
        /// Writes the alarms one at a time as unlock, write 8 registers, then save. The returned
        /// result belongs to the first failing alarm, otherwise to the last alarm processed.
        /// </summary>
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult cmdResult = null;
            ushort[] datawrite;

            Rennetix.ProtocolModBus.ProtocolModBus protocolModbus = protocol as Rennetix.ProtocolModBus.ProtocolModBus;
            Rennetix.ProtocolModBus.ServiceModBusCfg serviceModbus = service as Rennetix.ProtocolModBus.ServiceModBusCfg;

            // A value of another type gives null and leads to code -2.
            CSectionContentAlarmsB30 serviceValue = value as CSectionContentAlarmsB30;

            if (serviceValue != null)
            {
                // Availability is checked with this instance's Cfg and Protocol, not with the
                // service and protocol passed in.
                if (CheckTheAvailablityOfThisService(Cfg, Protocol))
                {
                    // The buffer is reused across alarms, and all 8 entries are set before each
                    // write.
                    datawrite = new ushort[8];

                    int count = 0;
                    bool failed = false;
                    ICmdResult firstFailure = null;

                    // The foreach casts each list element to CSystemAlarmB30. An empty list leaves
                    // cmdResult null, which the check after the loop turns into CmdResultOK.
                    foreach (CSystemAlarmB30 alarm in serviceValue.Alarms)
                    {
                        int slot = GetSystemAlarmsHelper(alarm.AlarmType);

                        // An alarm type with no slot of its own, noSystemAlarm included, is not
                        // written.
                        if (slot < 0)
                        {
                            // Skipped alarms still count toward m_NumberofAlarms, so the limit
                            // caps the list entries examined, not the blocks written.
                            if (++count == m_NumberofAlarms)
                                break;
                            continue;
                        }

                        // The unlock is repeated for every alarm written. A failed unlock skips
                        // the write and save and becomes the recorded failure.
                        cmdResult = UnlockRegister(s_dev_name, service, value, protocol);

                        if (cmdResult != null && cmdResult.Success)
                        {
                            // Status is stored inverted, yesNo1 as 0 and anything else as 1,
                            // matching the read decoding.
                            datawrite[0] = (ushort)((alarm.Status == YesNoStatus.yesNo1) ? 0 : 1);
                            datawrite[1] = SetCriticality(alarm.Criticality);
                            datawrite[2] = SetAcknowledgementMethod(alarm.AcknowledgementMethod);
                            datawrite[3] = SetInputForAcknowlegement(alarm.InputAcknowledgement);
                            datawrite[4] = SetOutputForReport(alarm.OutputReport);
                            datawrite[5] = SetSystemAlarmType(alarm.AlarmType);
                            datawrite[6] = (ushort)alarm.StartupDelay;
                            datawrite[7] = (ushort)alarm.DropoutDelay;

                            // The address comes from the type's slot, not list order. For example,
                            // reversePowerFlow (slot 6) goes to m_Address + 48 and phaseFailure
                            // (slot 8) to m_Address + 64. Two alarms with the same type write the
                            // same block, and the later one is written last.
                            cmdResult = protocolModbus.Write(s_dev_name, serviceModbus, (ushort)(m_Address + slot*8), datawrite);

                            if (cmdResult != null && cmdResult.Success)
                                cmdResult = SaveRegister(s_dev_name, service, value, protocol);
                        }

                        // Only the first failure is kept, and the remaining alarms are still
                        // written.
                        if (!failed && (cmdResult == null || !cmdResult.Success))
                        {
                            failed = true;
                            firstFailure = cmdResult;
                        }

                        if (++count == m_NumberofAlarms) //no more availables systemalarmtypes for Diris A40 new
                        {
                            break;
                        }
                    }

                    if (failed)
                    {
                        cmdResult = firstFailure;
                    }
                    else if (cmdResult == null)
                    {
                        // No alarm had a slot, so nothing was written.
                        cmdResult = new CmdResultOK(s_dev_name, serviceModbus.ServiceName, value);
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

        /// <summary>
        /// Maps an alarm type to its slot index. Any type not listed, noSystemAlarm included, gives
        /// -1.
        /// </summary>
        private int GetSystemAlarmsHelper(SystemAlarmType alarmType)
        {
            int indexAux = -1;

            // Slots are block indexes in the same 8-register layout the read walks, so slot n
            // means address m_Address + 8 * n. Indexes 3, 4 and 7 belong to no type here.
            switch (alarmType)
            {
                case SystemAlarmType.phaseOverloadL1:
                    indexAux = 0;
                    break;
                case SystemAlarmType.phaseOverloadL2:
                    indexAux = 1;
                    break;
                case SystemAlarmType.phaseOverloadL3:
                    indexAux = 2;
                    break;
                case SystemAlarmType.inputStatusTransition:
                    indexAux = 5;
                    break;
                case SystemAlarmType.reversePowerFlow:
                    indexAux = 6;
                    break;
                case SystemAlarmType.phaseFailure:
                    indexAux = 8;
                    break;
            }

            return indexAux;
        }

        #endregion
    }
}
