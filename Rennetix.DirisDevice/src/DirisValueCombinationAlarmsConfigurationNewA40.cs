/*
 * Reads and writes a fixed number of combination alarms, each stored as a block of Modbus
 * registers that starts at m_Address and repeats every m_OccurencesOffset. ReadServiceForced
 * decodes each block into a CCombinationAlarmNewA40, rebuilds the Alarms list of the shared
 * service value, and attaches the input, output and alarm-type choice lists to each alarm.
 * WriteServiceForced encodes the alarms back into the same block layout, calling UnlockRegister
 * before each alarm's write and SaveRegister after it. GetAlarmType and SetAlarmType convert
 * between register codes 0 to 4 and AlarmType, and GetAlarmTypes offers the same codes.
 */
namespace Rennetix.DirisDevice
{
    using Rennetix.Protocol;
    using Rennetix.ProtocolModBus;
    using Rennetix.Services;
    using System;
    using System.Collections.Generic;
    using System.Xml.Linq;

    public class DirisValueCombinationAlarmsConfigurationNewA40 : DirisValueCombinationAlarmsConfigurationIO10
    {
        public DirisValueCombinationAlarmsConfigurationNewA40(XElement xml_node_param) : base(xml_node_param)
        {
        }

        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult result;
            ushort[] numArray;
            bool flag = false;
            ProtocolModBus base2 = base.Protocol as ProtocolModBus;
            CSectionContentAlarmsB30 m_serviceValue = this.m_serviceValue as CSectionContentAlarmsB30;
            // The list is replaced, not appended to, so repeated reads never pile up alarms; if a
            // read fails partway, the alarms decoded before the failure stay in this new list.
            m_serviceValue.Alarms = new List<CAlarmB30>();
            ushort dwAddress = this.m_Address;
            // Always 0 here, and the GetAlarmTypes override in this class does not use its
            // argument.
            double jbusVersion = 0;
            for (int i = 0; i < this.m_NumberofAlarms; i++)
            {
                // Each block must hold at least 26 words, ten settings plus a 16-word name,
                // because words up to index 25 are read below.
                numArray = base2.ReadOperation(dwAddress, this.m_Length);
                if (numArray != null)
                {
                    CCombinationAlarmNewA40 calarm = new CCombinationAlarmNewA40();
                    base.UpdateAlarmName(calarm);
                    // The enable flag is inverted on the device: 0 means Yes and any other value
                    // means No. WriteServiceForced writes Yes back as 0.
                    calarm.Status = (numArray[0] == 0) ? YesNoStatus.Yes : YesNoStatus.No;
                    calarm.Criticality = base.GetCriticality(numArray[1]);
                    calarm.AcknowledgementMethod = base.GetAcknowledgementMethod(numArray[2]);
                    calarm.InputAcknowledgement = base.GetInputForAcknowlegement(numArray[3]);
                    calarm.OutputReport = base.GetOutputForReport(numArray[4]);
                    calarm.Alarm1Type = this.GetAlarmType(numArray[5]);
                    calarm.Alarm1Index = numArray[6];
                    calarm.Alarm2Type = this.GetAlarmType(numArray[7]);
                    calarm.Alarm2Index = numArray[8];
                    // 0 selects OR; every nonzero value selects AND.
                    calarm.Operation = (numArray[9] == 0) ? EventCombinationMode.OR : EventCombinationMode.AND;
                    ushort[] source = new ushort[0x10];
                    // Words 10 to 25 hold the name, and this 16-word buffer matches the 0x10 word
                    // count used when the name is written.
                    Array.Copy(numArray, 10, source, 0, 0x10);
                    calarm.Name = DirisValueCommonUtilityFunctions.GetStringFromWordsReverseValue(source);
                    calarm.AvailableInputList = this.GetAvailableInputs();
                    calarm.AvailableOutputList = this.GetAvailableOutput();
                    calarm.NoOfDeviceInput = this.m_NoOfDeviceInput;
                    calarm.NoOfDeviceOutput = this.m_NoOfDeviceOutput;
                    calarm.AvailableAlarmTypes = this.GetAlarmTypes(jbusVersion);
                    m_serviceValue.Alarms.Add(calarm);
                }
                else
                {
                    // A null read ends the loop at once, so no later block is read and the method
                    // returns code -4.
                    flag = true;
                    break;
                }
                // Moves to the next block, and the ushort cast wraps past 65535. Example:
                // m_Address 0x1000 and offset 0x20 give blocks at 0x1000, 0x1020 and 0x1040.
                dwAddress = (ushort) (dwAddress + this.m_OccurencesOffset);
            }
            if (!flag)
            {
                result = new CmdResultOK(s_dev_name, base.Cfg.ServiceName, this.ServiceValue);
                return result;
            }
            result = new CmdResult(s_dev_name, base.Cfg.ServiceName, -4, string.Format("Unable to read the data", new object[0]));
            return result;
        }

        protected override IList<EnumValue> GetAvailableInputs()
        {
            return new List<EnumValue>
            {
                new EnumValue { 
                    // The code pairs 0xff with Inputs.None, while IN1 to IN3 are numbered from 0.
                    Value = 0xff,
                    EnumStringId = m_InputEnumToStringIdPrefix + Inputs.None.ToString()
                },
                new EnumValue { 
                    Value = 0,
                    EnumStringId = m_InputEnumToStringIdPrefix + Inputs.IN1.ToString()
                },
                new EnumValue { 
                    Value = 1,
                    EnumStringId = m_InputEnumToStringIdPrefix + Inputs.IN2.ToString()
                },
                new EnumValue { 
                    Value = 2,
                    EnumStringId = m_InputEnumToStringIdPrefix + Inputs.IN3.ToString()
                }
            };
        }

        protected override IList<EnumValue> GetAlarmTypes(double jbusVersion)
        {
            return new List<EnumValue>
            {
                new EnumValue { 
                    // These codes are the same ones GetAlarmType and SetAlarmType use, so a code
                    // picked from this list survives a write followed by a read.
                    Value = 0,
                    EnumStringId = AlarmTypeString + AlarmType.Low.ToString()
                },
                new EnumValue { 
                    Value = 1,
                    EnumStringId = AlarmTypeString + AlarmType.High.ToString()
                },
                new EnumValue { 
                    Value = 2,
                    EnumStringId = AlarmTypeString + AlarmType.Min.ToString()
                },
                new EnumValue { 
                    Value = 3,
                    EnumStringId = AlarmTypeString + AlarmType.Max.ToString()
                },
                new EnumValue { 
                    Value = 4,
                    EnumStringId = AlarmTypeString + AlarmType.IN.ToString()
                }
            };
        }

        private AlarmType GetAlarmType(ushort value)
        {
            // Codes outside 0 to 4 fall back to Low. Example: a register value of 7 decodes as Low
            // and is written back as 0.
            AlarmType type = AlarmType.Low;
            switch (value)
            {
                case 0:
                    type = AlarmType.Low;
                    break;

                case 1:
                    type = AlarmType.High;
                    break;

                case 2:
                    type = AlarmType.Min;
                    break;

                case 3:
                    type = AlarmType.Max;
                    break;

                case 4:
                    type = AlarmType.IN;
                    break;
            }
            return type;
        }

        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol protocol)
        {
            ICmdResult result = null;
            ushort[] numArray;
            ProtocolModBus us = protocol as ProtocolModBus;
            ServiceModBusCfg cfg = service as ServiceModBusCfg;
            CSectionContentAlarmsB30 coc = value as CSectionContentAlarmsB30;
            if (coc != null)
            {
                // One buffer serves every alarm. Each pass overwrites words 0 to 25, and any words
                // past 25 stay zero. An m_Length below 26 makes the indexing below throw.
                numArray = new ushort[this.m_Length];
                int num = 0;
                bool hasFailed = false;
                ICmdResult failed = null;
                IList<CAlarmB30> alarms = coc.Alarms;
                double jbusVersionRawValue = DirisValueCommonUtilityFunctions.GetJBUSVesrionInRawValue(base.Cfg, base.Protocol);
                // Each element is cast to CCombinationAlarmNewA40, so the list must contain only
                // that type. num gives each element its block position, and the first alarm goes
                // to m_Address.
                foreach (CCombinationAlarmNewA40 calarm in alarms)
                {
                    ushort[] wordsReverseValueFromString;
                    // The unlock runs before every alarm. If it fails, that result is recorded as
                    // the failure and the loop moves on to the next alarm without writing this
                    // one.
                    result = base.UnlockRegister(s_dev_name, service, value, protocol);
                    if ((result != null) && result.Success)
                    {
                        numArray[0] = (ushort) ((calarm.Status == YesNoStatus.Yes) ? 0 : 1);
                        numArray[1] = base.SetCriticality(calarm.Criticality);
                        numArray[2] = base.SetAcknowledgementMethod(calarm.AcknowledgementMethod);
                        numArray[3] = base.SetInputForAcknowlegement(calarm.InputAcknowledgement);
                        numArray[4] = base.SetOutputForReport(calarm.OutputReport);
                        numArray[5] = this.SetAlarmType(calarm.Alarm1Type);
                        numArray[6] = (ushort) calarm.Alarm1Index;
                        numArray[7] = this.SetAlarmType(calarm.Alarm2Type);
                        numArray[8] = (ushort) calarm.Alarm2Index;
                        numArray[9] = (ushort) ((calarm.Operation == EventCombinationMode.OR) ? 0 : 1);
                        // The name is converted to exactly 16 words, the layout that
                        // ReadServiceForced decodes from words 10 to 25.
                        wordsReverseValueFromString = DirisValueCommonUtilityFunctions.GetWordsReverseValueFromString(calarm.Name, 0x10);
                        numArray[10] = wordsReverseValueFromString[0];
                        numArray[11] = wordsReverseValueFromString[1];
                        numArray[12] = wordsReverseValueFromString[2];
                        numArray[13] = wordsReverseValueFromString[3];
                        numArray[14] = wordsReverseValueFromString[4];
                        numArray[15] = wordsReverseValueFromString[5];
                        numArray[0x10] = wordsReverseValueFromString[6];
                        numArray[0x11] = wordsReverseValueFromString[7];
                        numArray[0x12] = wordsReverseValueFromString[8];
                        numArray[0x13] = wordsReverseValueFromString[9];
                        numArray[20] = wordsReverseValueFromString[10];
                        numArray[0x15] = wordsReverseValueFromString[11];
                        numArray[0x16] = wordsReverseValueFromString[12];
                        numArray[0x17] = wordsReverseValueFromString[13];
                        numArray[0x18] = wordsReverseValueFromString[14];
                        numArray[0x19] = wordsReverseValueFromString[15];
                        // Example: with an offset of 0x20, the third alarm (num 2) is written at
                        // m_Address + 0x40.
                        result = us.Write(s_dev_name, cfg, (ushort) (this.m_Address + (num * this.m_OccurencesOffset)), numArray);
                        if ((result != null) && result.Success)
                        {
                            // The save runs only after a successful write, and its result becomes
                            // this alarm's outcome.
                            result = base.SaveRegister(s_dev_name, service, value, protocol);
                        }
                    }
                    // The first failed alarm's result is kept, so a later success does not hide it.
                    if (!hasFailed && ((result == null) || !result.Success))
                    {
                        hasFailed = true;
                        failed = result;
                    }
                    num++;
                    // Only the first m_NumberofAlarms list entries are written; a shorter list
                    // writes only as many blocks as it has entries.
                    if (num == this.m_NumberofAlarms)
                    {
                        break;
                    }
                }
                // If no alarm failed, the last alarm's result is returned; an empty list leaves
                // result null.
                if (hasFailed)
                {
                    result = failed;
                }
            }
            else
            {
                // Returned when the value is not a CSectionContentAlarmsB30.
                result = new CmdResult(s_dev_name, cfg.ServiceName, -2);
            }
            return result;
        }

        private ushort SetAlarmType(AlarmType alarm)
        {
            // Values not listed below are encoded as 0, the same code as Low.
            ushort num = 0;
            switch (alarm)
            {
                case AlarmType.Low:
                    num = 0;
                    break;

                case AlarmType.High:
                    num = 1;
                    break;

                case AlarmType.Min:
                    num = 2;
                    break;

                case AlarmType.Max:
                    num = 3;
                    break;

                case AlarmType.IN:
                    num = 4;
                    break;
            }
            return num;
        }
    }
}
