/*
 * Reads and writes a device's logical alarm settings over Modbus, with one eight-register record
 * per alarm at a stride of ten registers from m_Address. Reading builds a fresh alarm list in the
 * shared service value and stops at the first failed register read. Writing walks the supplied
 * list and, for each alarm in turn, unlocks, writes the settings, writes the name and then saves.
 * The constructor sets up the service value object that both paths cast and fill.
 */
using Rennetix.Protocol;
using Rennetix.Services;
using System.Collections.Generic;
using Rennetix.ProtocolModBus;
using System.Xml.Linq;
namespace Rennetix.DirisDevice
{
    public class DirisValueLogicalAlarmsConfigurationB30 : DirisValueAlarmsConfigurationB30
    {
        public DirisValueLogicalAlarmsConfigurationB30(XElement xml_node_param)
            : base(xml_node_param)
        {
            // ReadServiceForced casts m_serviceValue to CSectionContentAlarmsB30, so this object
            // type must stay as set here.
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CSectionContentAlarmsB30();
        }
        protected override void UpdateServiceValue(object cacheParam = null)
        {
        }
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult result;
            ushort[] register_value;
            bool boEncounter_Error = false;
            ProtocolModBus.ProtocolModBus pModBus = this.Protocol as ProtocolModBus.ProtocolModBus;
            CSectionContentAlarmsB30 cValue = m_serviceValue as CSectionContentAlarmsB30;
            double AlarmNameAddress = 0;
            // GetAlarmNames also yields the name base address, and both are passed to
            // UpdateAlarmName for each alarm index.
            IList<string> names = GetAlarmNames(out AlarmNameAddress);

            // A new list replaces the old one on every read; if a read fails partway, the alarms
            // read so far stay in it.
            cValue.Alarms = new List<CAlarmB30>();
            ushort register_address = m_Address;

            for (int i = 0; i < m_NumberofAlarms; i++)
            {
                // For example, with m_Address at 1000, alarm 0 is read at 1000, alarm 1 at 1010
                // and alarm 2 at 1020. Indices 0 to 7 are used below, so m_Length must be at least
                // 8.
                register_value = pModBus.ReadOperation(register_address, m_Length);
                if (register_value != null)
                {
                    CLogicalAlarmB30 varObj = new CLogicalAlarmB30();
                    UpdateAlarmName(AlarmNameAddress, names, i, varObj);
                    // A raw 0 means YES and any other value means NO; WriteServiceForced writes
                    // YES as 0 and NO as 1.
                    varObj.Status = (register_value[0] == 0 ? YesNoStatus.YES : YesNoStatus.NO);
                    varObj.Criticality = GetCriticality(register_value[1]);
                    varObj.AcknowledgementMethod = GetAcknowledgementMethod(register_value[2]);
                    varObj.InputAcknowledgement = GetInputForAcknowlegement(register_value[3]);
                    varObj.OutputReport = GetOutputForReport(register_value[4]);
                    // Register 5 holds the logical input and is decoded with the same input
                    // mapping as the acknowledgement input.
                    varObj.LogicalInput = GetInputForAcknowlegement(register_value[5]);
                    varObj.StartupDelay = register_value[6];
                    varObj.DropoutDelay = register_value[7];
                    //Get Available Input and Output List for ComboBox
                    varObj.AvailableInputList = GetAvailableInputsForAcknowlegement(this.Cfg, pModBus);
                    varObj.AvailableOutputList = GetAvailableOutputForReport(this.Cfg, pModBus);
                    varObj.NoOfDeviceInput = (int)m_NoOfDeviceInput;
                    varObj.NoOfDeviceOutput = (int)m_NoOfDeviceOutput;
                    cValue.Alarms.Add(varObj);
                }
                else
                {
                    // The result becomes error -4 even if earlier alarms were read.
                    boEncounter_Error = true;
                    break;
                }

                register_address += 10;
            }

            if (boEncounter_Error == false)
            {
                result = new CmdResultOK(s_dev_name, this.Cfg.ServiceName, ServiceValue);
            }
            else
            {
                result = new CmdResult(s_dev_name, this.Cfg.ServiceName, -4, string.Format("Unable to read the data"));
            }

            return result;
        }
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult result = null;
            ICmdResult firstFailure = null;
            ushort[] register_value;
            ProtocolModBus.ProtocolModBus pModBus = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg modbus_service_cfg = service as ServiceModBusCfg;
            CSectionContentAlarmsB30 cValue = value as CSectionContentAlarmsB30;
            if (cValue != null)
            {
                // One buffer is reused for every alarm, and all eight entries are overwritten
                // before each write.
                register_value = new ushort[8];
                int i = 0;
                // If the list is empty, no alarm is attempted and null is returned.
                IList<CAlarmB30> alarms = cValue.Alarms;
                double DIRISVersion = DirisValueCommonUtilityFunctions.GetJBUSVesrionInRawValue(Cfg, base.Protocol);
                // Each element is cast to CLogicalAlarmB30, so a list entry of any other CAlarmB30
                // type throws InvalidCastException.
                foreach (CLogicalAlarmB30 varAlarm in alarms)
                {
                    // The unlock runs before every alarm. If it fails, that alarm is skipped, but
                    // i still advances so later alarms keep their addresses.
                    result = UnlockRegister(s_dev_name, service, value, protocol);
                    if (result != null && result.Success)
                    {
                        register_value[0] = (ushort)((varAlarm.Status == YesNoStatus.YES ? 0 : 1));
                        register_value[1] = SetCriticality(varAlarm.Criticality);
                        register_value[2] = SetAcknowledgementMethod(varAlarm.AcknowledgementMethod);
                        register_value[3] = SetInputForAcknowlegement(varAlarm.InputAcknowledgement);
                        register_value[4] = SetOutputForReport(varAlarm.OutputReport);
                        register_value[5] = SetInputForAcknowlegement(varAlarm.LogicalInput);
                        register_value[6] = (ushort)(varAlarm.StartupDelay);
                        register_value[7] = (ushort)(varAlarm.DropoutDelay);
                        // The address matches the read stride, so i = 2 writes at m_Address + 20.
                        // The name goes to m_AddressName32Byte + i * m_LengthName32Byte.
                        result = pModBus.Write(s_dev_name, modbus_service_cfg, (ushort)(m_Address + i * 10), register_value);
                         
                        if (result != null && result.Success)
                        {
                            result = WriteAlarmName(s_dev_name, varAlarm.Name, (ushort)(m_AddressName32Byte + i * m_LengthName32Byte), DIRISVersion, pModBus, modbus_service_cfg);
                            if (result != null && result.Success)
                                result = SaveRegister(s_dev_name, service, value, protocol);
                        }
                    }
                    // Later alarms are still attempted after a failure, and only the first failure
                    // is kept.
                    if (firstFailure == null && result != null && !result.Success)
                        firstFailure = result;
                    i++;
                    //Number of Alarms to be written
                    if (i == m_NumberofAlarms)
                        break;
                }
            }
            else
                result = new CmdResult(s_dev_name, modbus_service_cfg.ServiceName, -2);
            // The first failure among the alarms attempted is returned; otherwise the result of
            // the last alarm attempted is returned.
            return firstFailure ?? result;
        }
    }
}
