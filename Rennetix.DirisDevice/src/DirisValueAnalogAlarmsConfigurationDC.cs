/*
 * Reads and writes a device's analog alarm table over Modbus. It keeps the B30 alarm configuration
 * logic but supplies EE100 alarm instances and EE100 choice lists. ReadServiceForced walks
 * m_NumberofAlarms register blocks from m_Address, stepping by m_OccurencesOffset, decodes each
 * block into an alarm and stores the list in the service value. WriteServiceForced encodes each
 * alarm into a 33-word block at the same addresses. The layout of each block is: status,
 * criticality, acknowledgement method, input, output, a two-word service id, instance index and
 * type, data access, two two-word thresholds, hysteresis in tenths, two delays and a 16-word name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.DCSDataAccessLayer;
using Rennetix.Services;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Overrides the factory and list hooks of the B30 class, so callers of these hooks get EE100
    /// alarms, EE100 input and output lists and no option modules.
    /// </summary>
    public class DirisValueAnalogAlarmsConfigurationDC : DirisValueAnalogAlarmsConfigurationB30
    {
        //Default Ctor
        public DirisValueAnalogAlarmsConfigurationDC(XElement xml_node_param)
            : base(xml_node_param)
        {
        }

        /// <summary>
        /// ReadServiceForced calls this factory once per decoded block. Because the return type is
        /// the B30 base, the EE100 instance is filled only through B30 properties.
        /// </summary>
        protected override CAnalogAlarmB30 GetAnalogAlarmInstance()
        {
            return new CAnalogAlarmEE100();
        }

        /// <summary>
        /// Cfg and protocol are ignored, so the same EE100 list is returned whatever the service or
        /// connection.
        /// </summary>
        protected override IList<EnumValue> GetAvailableInputsForAcknowlegement(ServiceCfg Cfg, Protocol.Protocol protocol)
        {
            return GetAvailableInputsForAcknowlegementEE100();
        }

        /// <summary>
        /// As with the acknowledgement inputs, the arguments play no part and the EE100 list is
        /// returned as is.
        /// </summary>
        protected override IList<EnumValue> GetAvailableOutputForReport(ServiceCfg Cfg, Protocol.Protocol protocol)
        {
            return GetAvailableOutputForReportEE100();
        }
        /// <summary>
        /// An empty list means no option modules are offered.
        /// </summary>
        protected override List<string> GetOptionModulesList()
        {
            return new List<string>();
        }

        /// <summary>
        /// Rebuilds content.Alarms on every call. If a block read returns null, the loop stops and
        /// a -4 result is returned instead of OK, while the alarms decoded before the failure stay
        /// in the content; param is not read.
        /// </summary>
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult ret;
            ushort[] regs;

            var protocolModBus = Protocol as Rennetix.ProtocolModBus.ProtocolModBus;

            var content = m_serviceValue as CSectionContentAlarmsB30;

            bool isComError = false;

            // jbusVersion is never changed in this method, so every alarm read here carries
            // JbusVersion 0.
            double jbusVersion = 0;

            // A fresh list replaces the alarms from any earlier read, so repeated reads never pile
            // up entries.
            content.Alarms = new List<CAlarmB30>();
            ushort address = m_Address;
            //Read for NumberOfAlarms
            for (int i = 0; i < m_NumberofAlarms; i++)
            {
                // Each block is m_Length words. The decoding below indexes up to regs[32], so a
                // block must hold at least 33 words.
                regs = protocolModBus.ReadOperation(address, m_Length);
                if (regs != null)
                {
                    CAnalogAlarmB30 alarm = GetAnalogAlarmInstance();
                    UpdateAlarmName(alarm);
                    alarm.JbusVersion = jbusVersion;
                    // Raw 0 maps to yes and any other value to no; WriteServiceForced writes yes
                    // back as 0 and no as 1.
                    alarm.Status = (regs[0] == 0 ? YesNoStatus.yes : YesNoStatus.no);
                    alarm.Criticality = GetCriticality(regs[1]);
                    alarm.AcknowledgementMethod = GetAcknowledgementMethod(regs[2]);
                    alarm.InputAcknowledgement = GetInputForAcknowlegement(regs[3]);
                    alarm.OutputReport = GetOutputForReport(regs[4]);
                    // Words 5 and 6 form one 32-bit service id, which the shared
                    // ServiceIdDictionary singleton turns into a name. The alarm stores the name,
                    // not the number.
                    int serviceIdFromDiris = new TwoWordsModBusValue(regs[5], regs[6]).IntValue;
                    string ServiceName = Rennetix.DCSDataAccessLayer.ServiceIdDictionary.GetInstance().GetNameFromId(serviceIdFromDiris);
                    alarm.ServiceID = ServiceName;
                    alarm.InstanceIndex = regs[7];
                    alarm.InstanceType = regs[8];
                    alarm.VariableDataAccess = GetVariableDataAccess(regs[9]);
                    alarm.HighThreshold = new TwoWordsModBusValue(regs[10], regs[11]).IntValue;
                    alarm.LowThreshold = new TwoWordsModBusValue(regs[12], regs[13]).IntValue;
                    // Hysteresis is held in tenths: a raw 25 becomes 2.5, and the write path
                    // multiplies by 10 to get 25 back.
                    alarm.Hysteresis = regs[14] / 10.0;
                    alarm.StartupDelay = regs[15];
                    alarm.DropoutDelay = regs[16];
                    // Words 17 to 32 hold the name as 16 words. They are copied out and decoded by
                    // GetStringFromWordsReverseValue, the counterpart of the encoder
                    // WriteServiceForced uses.
                    ushort[] stringRegValue = new ushort[16];
                    Array.Copy(regs, 17, stringRegValue, 0, 16);
                    alarm.Name = DirisValueCommonUtilityFunctions.GetStringFromWordsReverseValue(stringRegValue);

                    content.Alarms.Add(alarm);
                }
                else
                {
                    isComError = true;
                    break;
                }
                // Moves to the next alarm's block. For example, with m_Address 1000 and
                // m_OccurencesOffset 40, the third alarm (i = 2) is read at 1080.
                address += m_OccurencesOffset;
            }
            //In case of no error occurred on acquisition, return message OK else return COM Error
            if (!isComError)
            {
                ret = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
            }
            else
            {
                // -4 with a message is the read-failure result of this class, used whichever block
                // failed.
                ret = new CmdResult(s_dev_name, Cfg.ServiceName, -4
                    , string.Format("Unable to read the data"));
            }
            return ret;
        }

        /// <summary>
        /// Each alarm is unlocked, written and saved on its own. ret holds the first failed alarm's
        /// result, or the last alarm's result when all succeed, and an alarm that fails to unlock is skipped.
        /// </summary>
        public override ICmdResult WriteServiceForced(string s_dev_name, Protocol.ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            // If content.Alarms is empty the loop never runs and the method returns null rather
            // than a result object.
            ICmdResult ret = null;

            var serviceModBusProtocol = protocol as Rennetix.ProtocolModBus.ProtocolModBus;
            var serviceModbusCfg = service as ServiceModBusCfg;
            // Only CSectionContentAlarmsB30 is accepted; any other value type takes the -2 branch.
            var content = value as CSectionContentAlarmsB30;


            if (content != null)
            {
                ICmdResult firstFailure = null;
                // i is the alarm's slot. It sets the write address and stops the loop after
                // m_NumberofAlarms alarms, so extra entries in the list are never written.
                int i = 0;                
                foreach (CAnalogAlarmB30 alarm in content.Alarms)
                {   
                    // A new buffer is used for each alarm. When ServiceID is empty, words 5 to 7
                    // are written as 0.
                    ushort[] regs = new ushort[33];
                    ret = UnlockRegister(s_dev_name, service, value, protocol);
                    if (ret != null && ret.Success)
                    {
                        // Inverse of the read mapping: yes becomes 0, and no or any other status
                        // becomes 1.
                        regs[0] = (ushort)(alarm.Status == YesNoStatus.yes ? 0 : 1);
                        regs[1] = SetCriticality(alarm.Criticality);
                        regs[2] = SetAcknowledgementMethod(alarm.AcknowledgementMethod);
                        regs[3] = SetInputForAcknowlegement(alarm.InputAcknowledgement);
                        regs[4] = SetOutputForReport(alarm.OutputReport);
                        #region ServiceId Request
                        if (!String.IsNullOrEmpty(alarm.ServiceID))
                        {
                            OptionModuleServiceItem optionModuleServiceItem;
                            int serviceId;
                            // A ServiceID that is a key of optionModuleDictionary is resolved
                            // through that entry, which supplies both the service name for the id
                            // lookup and the instance index. Otherwise the ServiceID itself is
                            // looked up and the alarm's own InstanceIndex is written.
                            if (optionModuleDictionary.Keys.Contains(alarm.ServiceID))
                            {
                                optionModuleServiceItem = optionModuleDictionary[alarm.ServiceID];
                                serviceId = Rennetix.DCSDataAccessLayer.ServiceIdDictionary.GetInstance().GetIdFromName(optionModuleServiceItem.ServiceName);
                                regs[7] = optionModuleServiceItem.InstanceIndex;
                            }
                            else
                            {
                                optionModuleServiceItem = null;
                                serviceId = Rennetix.DCSDataAccessLayer.ServiceIdDictionary.GetInstance().GetIdFromName(alarm.ServiceID);
                                regs[7] = (ushort)alarm.InstanceIndex;
                            }
                            // The 32-bit id is split into the two words that ReadServiceForced
                            // rejoins with TwoWordsModBusValue.
                            ushort[] tmpStringRegValue = DirisValueCommonUtilityFunctions.GetWordsFromTwoWordsValue(serviceId);
                            regs[5] = tmpStringRegValue[0];
                            regs[6] = tmpStringRegValue[1];
                        }
                        #endregion
                        regs[8] = (ushort)alarm.InstanceType;
                        regs[9] = SetVariableDataAccess(alarm.VariableDataAccess);
                        // Thresholds are cut to int by the cast and split into two words each:
                        // words 10 and 11 for high, 12 and 13 for low.
                        ushort[] tmpStringRegValue2 = DirisValueCommonUtilityFunctions.GetWordsFromTwoWordsValue((int)alarm.HighThreshold);
                        regs[10] = tmpStringRegValue2[0];
                        regs[11] = tmpStringRegValue2[1];

                        tmpStringRegValue2 = DirisValueCommonUtilityFunctions.GetWordsFromTwoWordsValue((int)alarm.LowThreshold);
                        regs[12] = tmpStringRegValue2[0];
                        regs[13] = tmpStringRegValue2[1];
                        // For example, hysteresis 2.5 is written as 25. The cast truncates, so
                        // 2.57 also becomes 25.
                        regs[14] = (ushort)(alarm.Hysteresis * 10);
                        regs[15] = (ushort)alarm.StartupDelay;
                        regs[16] = (ushort)alarm.DropoutDelay;
                        // The name is encoded into exactly 16 words, which fill words 17 to 32 of
                        // the block.
                        ushort[] stringRegValue = DirisValueCommonUtilityFunctions.GetWordsReverseValueFromString(alarm.Name, 16);
                        regs[17] = stringRegValue[0];
                        regs[18] = stringRegValue[1];
                        regs[19] = stringRegValue[2];
                        regs[20] = stringRegValue[3];
                        regs[21] = stringRegValue[4];
                        regs[22] = stringRegValue[5];
                        regs[23] = stringRegValue[6];
                        regs[24] = stringRegValue[7];
                        regs[25] = stringRegValue[8];
                        regs[26] = stringRegValue[9];
                        regs[27] = stringRegValue[10];
                        regs[28] = stringRegValue[11];
                        regs[29] = stringRegValue[12];
                        regs[30] = stringRegValue[13];
                        regs[31] = stringRegValue[14];
                        regs[32] = stringRegValue[15];

                        // The block address is m_Address + i * m_OccurencesOffset, the same
                        // stepping ReadServiceForced uses, so alarm i lands where it was read
                        // from.
                        ret = serviceModBusProtocol.Write(s_dev_name, serviceModbusCfg, (ushort)(m_Address + (i * m_OccurencesOffset)), regs);
                        // SaveRegister runs only after a successful write; a failed write leaves
                        // the write result in ret.
                        if (ret != null && ret.Success)
                            ret = SaveRegister(s_dev_name, service, value, protocol);
                    }

                    // A null ret is not recorded as a failure here, only a non-null unsuccessful
                    // one.
                    if (firstFailure == null && ret != null && !ret.Success)
                        firstFailure = ret;

                    if (++i == m_NumberofAlarms)
                        break;
                }
                if (firstFailure != null)
                    ret = firstFailure;
            }
            else
            {
                //JBusWriteResponse.NotSuccessful
                ret = new Rennetix.Protocol.CmdResult(s_dev_name, serviceModbusCfg.ServiceName, -2);
            }
            return ret;
        }

        #region privateMethods
        /// <summary>
        /// Maps averageValue to 0, maximumValue to 1 and minimumValue to 2; any other enum value
        /// also yields 0, the same as average.
        /// </summary>
        private ushort SetVariableDataAccess(VariableDataAccess data)
        {
            ushort value = 0;
            switch (data)
            {
                case VariableDataAccess.averageValue:
                    value = 0;
                    break;

                case VariableDataAccess.maximumValue:
                    value = 1;
                    break;

                case VariableDataAccess.minimumValue:
                    value = 2;
                    break;
            }
            return value;
        }

        /// <summary>
        /// Inverse of SetVariableDataAccess. Raw values other than 0, 1 and 2 fall back to
        /// averageValue, so a later write sends them back as 0.
        /// </summary>
        private VariableDataAccess GetVariableDataAccess(ushort value)
        {
            VariableDataAccess data = VariableDataAccess.averageValue;
            switch (value)
            {
                case 0:
                    data = VariableDataAccess.averageValue;
                    break;

                case 1:
                    data = VariableDataAccess.maximumValue;
                    break;

                case 2:
                    data = VariableDataAccess.minimumValue;
                    break;
            }
            return data;
        }

        /// <summary>
        /// Records the Name property as supported, with minimum version m_Name32ByteJBusVersion.
        /// Any existing entry is replaced, so the dictionary keeps a single Name item; updateName
        /// is always true here.
        /// </summary>
        private void UpdateAlarmName(CAlarmB30 alarm)
        {
            var updateName = true;
                 
            if (alarm.PropertyDependencyDictionary.Keys.Contains("Name"))
            {
                alarm.PropertyDependencyDictionary["Name"] = new CPropertyDependencyItem
                {
                    MinJbusVersion = (double)m_Name32ByteJBusVersion,
                    IsSupportedInCurrentVersion = updateName
                };
            }
            else
            {
                alarm.PropertyDependencyDictionary.Add("Name", new CPropertyDependencyItem
                {
                    MinJbusVersion = (double)m_Name32ByteJBusVersion,
                    IsSupportedInCurrentVersion = updateName
                });
            }
        }
        #endregion
    }
}
