/*
 * Reads a set of threshold alarm slots from a device over ModBus and turns each slot into a
 * CThresholdAlarm kept in m_serviceValue. The constructor reads register addresses, block lengths,
 * per-slot strides and the slot count from XML attributes. ReadServiceForced then walks slots 0 to
 * count-1. For each slot it reads a status block at StartAddress plus i times one stride and a
 * settings block at the settings address plus i times another stride. Fixed indices pick raw
 * fields out of the two blocks, small switch helpers map raw codes to enums and labels, and
 * CreateThresholdAlarmValueForSettings rescales each raw limit according to the alarm id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Rennetix.Device;
using Rennetix.Services;
using Rennetix.Protocol;
using log4net;
using Rennetix.ProtocolModBus;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Supplies the register layout for one device family through the offset constants and five
    /// ushort fields. The base class provides Protocol, Cfg, m_protoValue, m_serviceValue and the
    /// default value mapping that CreateThresholdAlarmValueForSettings builds on.
    /// </summary>
    public class DirisValueThresholdAlarmsB30 : DirisValueThresholdAlarms
    {
        #region xml nodes and attributes definition
        /// <summary>
        /// These are the attribute names the constructor looks up on the configuration node. They
        /// are compared verbatim, so a node must spell them exactly as written here, or the
        /// matching field stays 0.
        /// </summary>
        public const string XML_ATTR_THRESHOLD_ADDR = "ThresholSettingAddress";
        public const string XML_ATTR_TEMP_ADDR_LEN = "LenOfSetting";
        public const string XML_ATTR_OCCURENCE_OFFSET = "OccurencesOffset";
        public const string XML_ATTR_OCCURENCE_SETTING_OFFSET = "OccurencesOffsetSetting";
        public const string XML_ATTR_OCCURENCE = "Occurences";

        /// <summary>
        /// Register address of slot 0's settings block; slot i reads its settings at this address
        /// plus i times m_OccurencesOffsetSetting.
        /// </summary>
        private ushort m_ThresholSettingAddress;
        /// <summary>
        /// Number of registers requested per settings block. A read is accepted only when exactly
        /// this many come back, and the value must be at least 18 because indices up to 17 are read
        /// from the block.
        /// </summary>
        private ushort m_LenOfSetting;   
        /// <summary>
        /// Register stride between consecutive status blocks, added once per slot to
        /// workingCfg.StartAddress.
        /// </summary>
        private ushort m_OccurencesOffset;
        /// <summary>
        /// Number of alarm slots to read. A value of 0, from a missing or unparsable attribute,
        /// means the loop in ReadServiceForced never runs and an empty list is returned as success.
        /// </summary>
        private ushort m_Occurences;
        /// <summary>
        /// Register stride between consecutive settings blocks, so status blocks and settings
        /// blocks can be spaced differently.
        /// </summary>
        private ushort m_OccurencesOffsetSetting;
        #endregion

        #region Offsets
        /// <summary>
        /// Indices into the status block rr read for one slot. The status, type, duration and id
        /// reads in ReadServiceForced use literal indices equal to these values, so an edit here
        /// must be matched there.
        /// </summary>
        private const ushort ALARM_STATUS_OFFSET = 1;
        private const ushort ALARM_TYPE_OFFSET = 2;
        /// <summary>
        /// Duration and id each span two registers, 6-7 and 8-9, and are combined through
        /// TwoWordsModBusValue.
        /// </summary>
        private const ushort ALARM_DURATION_OFFSET = 6;
        private const ushort ALARM_SERVICEID_OFFSET = 8;
        /// <summary>
        /// Timeout and hysteresis are single registers. The threshold spans four registers, 15
        /// through 18, so the status block length must be at least 19.
        /// </summary>
        private const ushort ALARM_TYMEOUT_OFFSET = 13;
        private const ushort ALARM_HYSTERESIS_OFFSET = 14;
        private const ushort ALARM_THRESHOLD_OFFSET = 15;

        // these are for the settings part
        private const ushort OUT_ALARM_OFFSET = 4;
        /// <summary>
        /// Start indices of the four-register upper and lower limits in the settings block,
        /// covering 10-13 and 14-17; OUT_ALARM_OFFSET selects the single register holding the
        /// output code.
        /// </summary>
        private const ushort ALARM_UPPER_THRESHOLD_OFFSET = 10;
        private const ushort ALARM_LOWER_THRESHOLD_OFFSET = 14;
        #endregion

        /// <summary>
        /// Builds the protocol value and an empty alarm container, then reads the layout
        /// attributes. With a null node, or an absent attribute, the corresponding field keeps its
        /// default of 0.
        /// </summary>
        public DirisValueThresholdAlarmsB30(XElement xml_node_param) : base(xml_node_param)
        {
            // ReadServiceForced assumes m_serviceValue is a CThresholdAlarms, so these objects
            // must be in place before any read.
            m_protoValue = new ModBusValue();
            m_serviceValue = new CThresholdAlarms();
            if (xml_node_param != null)
            {
                XAttribute xml_attribute = xml_node_param.Attribute(XML_ATTR_THRESHOLD_ADDR);
                if (xml_attribute != null)
                {
                    // UInt16.TryParse accepts only whole numbers from 0 to 65535 and writes 0 to
                    // the field on failure; a value of "70000" or "0x10" leaves the address at 0.
                    if (!UInt16.TryParse(xml_attribute.Value, out m_ThresholSettingAddress))
                    {
                    }
                }

                // Settings block length, parsed the same way; a result of 0 makes every settings
                // read fail the exact-length check unless the read returns an empty array.
                xml_attribute = xml_node_param.Attribute(XML_ATTR_TEMP_ADDR_LEN);
                if (xml_attribute != null)
                {
                    if (!UInt16.TryParse(xml_attribute.Value, out m_LenOfSetting))
                    {
                    }
                }


                // Status stride. A value of 0 makes every slot read the same status block at
                // StartAddress.
                xml_attribute = xml_node_param.Attribute(XML_ATTR_OCCURENCE_OFFSET);
                if (xml_attribute != null)
                {
                    if (!UInt16.TryParse(xml_attribute.Value, out m_OccurencesOffset))
                    {
                    }
                }

                // Settings stride. A value of 0 likewise makes every slot read the same settings
                // block.
                xml_attribute = xml_node_param.Attribute(XML_ATTR_OCCURENCE_SETTING_OFFSET);
                if (xml_attribute != null)
                {
                    if (!UInt16.TryParse(xml_attribute.Value, out m_OccurencesOffsetSetting))
                    {
                    }
                }

                // Slot count, parsed last. It alone sets how many iterations ReadServiceForced
                // performs.
                xml_attribute = xml_node_param.Attribute(XML_ATTR_OCCURENCE);
                if (xml_attribute != null)
                {
                    if (!UInt16.TryParse(xml_attribute.Value, out m_Occurences))
                    {
                    }
                }
            }
        }

        #region DirisValue implementation
        /// <summary>
        /// Reads every configured alarm slot from the device and returns the collected alarms in a
        /// CmdResultOK. A slot whose status read or settings read does not return exactly the
        /// requested register count is left out, and a failure result is returned instead of the
        /// CmdResultOK.
        /// </summary>
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            // Stays null while every slot succeeds. Each failed read assigns a new failure result,
            // so a later failure replaces an earlier one and the caller sees a single message
            // however many slots failed.
            ICmdResult Result = null;
            (m_serviceValue as CThresholdAlarms).ThresholdAlarms = new List<IThresholdAlarm>();
            ushort[] rr;
            ushort[] tr;

            double upThreshValue, lowThreshValue, alarmThreshold;
            int outAlarm;
            // Starts at the enum's 0 value, the same value GetAlarmId returns for an unknown code.
            THRESHOLD_ALARMID CurrentAlarmId = 0;
            bool[] BooleanAvailability = new Boolean[0];
            ModBusValue thrAlms = m_protoValue as ModBusValue;

            // Cfg must be a ServiceModBusCfg, since its StartAddress and Len drive every status
            // read inside the loop.
            ProtocolModBus.ProtocolModBus workingPrtcl = base.Protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg workingCfg = base.Cfg as ServiceModBusCfg;

            // Passes the base properties rather than the cast locals; in this class the check
            // resolves to CheckModulePresence.
            if (CheckTheAvailablityOfThisService(Cfg, Protocol))
            {
                // Cast back to the base Protocol type to reach Driver. Without a driver, no
                // register reads are attempted and the configuration error result is returned.
                if (workingPrtcl != null && (workingPrtcl as Protocol.Protocol).Driver != null)
                {
                    // One entry per slot, m_Occurences long; only the array length drives the
                    // loop.
                    BooleanAvailability = GetAvailableAlarmsPerOutput(Protocol);

                    for (int i = 0; i < BooleanAvailability.Length; i++)
                    {
                        // Status block address for slot i. For example, StartAddress 1000 and
                        // stride 20 give 1000, 1020 and 1040 for slots 0 to 2; the ushort cast
                        // keeps only the low 16 bits if the sum passes 65535.
                        ushort currentAddress = (ushort)(workingCfg.StartAddress + (i * m_OccurencesOffset));
                        // Reads workingCfg.Len registers from that address; a null or wrong-length
                        // array marks the slot as failed.
                        rr = workingPrtcl.ReadOperation(currentAddress, workingCfg.Len);

                        // The exact-length check guards the fixed indices below, which reach
                        // rr[18] and would throw on a shorter array.
                        if (rr != null && rr.Length == workingCfg.Len)
                        {
                            // Combines rr[15] to rr[18] with weights 4096, 256, 16 and 1;
                            // registers 0, 1, 2, 3 give 0 + 256 + 32 + 3 = 291.
                            alarmThreshold = (rr[0 + ALARM_THRESHOLD_OFFSET] * 4096) + (rr[1 + ALARM_THRESHOLD_OFFSET] * 256) + (rr[2 + ALARM_THRESHOLD_OFFSET] * 16) + (rr[3 + ALARM_THRESHOLD_OFFSET]);
                            // Settings address for slot i, computed like the status address but
                            // from m_ThresholSettingAddress and m_OccurencesOffsetSetting. It is
                            // read only after the status block succeeded.
                            ushort setOffsetAdress = (ushort)(m_ThresholSettingAddress + (i * m_OccurencesOffsetSetting));
                            tr = workingPrtcl.ReadOperation(setOffsetAdress, m_LenOfSetting);

                            // Accepted only at exactly m_LenOfSetting registers, because the reads
                            // below reach tr[17].
                            if (tr != null && tr.Length == m_LenOfSetting)
                            {
                                // Raw output code, later cast to OUT_ALARM; a code matching no
                                // listed member yields an empty output name.
                                outAlarm = (int)tr[OUT_ALARM_OFFSET];
                                // The upper and lower limits use the same 4096/256/16/1 weighting
                                // over tr[10..13] and tr[14..17]. Registers 1, 0, 0, 5 give 4096 +
                                // 5 = 4101, which CreateThresholdAlarmValueForSettings then scales
                                // by alarm id.
                                upThreshValue = (tr[0+ ALARM_UPPER_THRESHOLD_OFFSET] * 4096) + (tr[1 + ALARM_UPPER_THRESHOLD_OFFSET] * 256) + (tr[2 + ALARM_UPPER_THRESHOLD_OFFSET] * 16) + (tr[3 + ALARM_UPPER_THRESHOLD_OFFSET]);
                                lowThreshValue = (tr[0+ ALARM_LOWER_THRESHOLD_OFFSET] * 4096) + (tr[1 + ALARM_LOWER_THRESHOLD_OFFSET] * 256) + (tr[2 + ALARM_LOWER_THRESHOLD_OFFSET] * 16) + (tr[3 + ALARM_LOWER_THRESHOLD_OFFSET]);

                                // The id is resolved before the alarm object is built because both
                                // limit conversions depend on it. A code missing from GetAlarmId's
                                // table yields the enum's 0 value, and the limits are then
                                // converted for that value.
                                CurrentAlarmId = GetAlarmId(new TwoWordsModBusValue(rr[8], rr[9]).UIntValue);

                                (m_serviceValue as CThresholdAlarms).ThresholdAlarms.Add(new CThresholdAlarm()
                                {
                                    AlarmId = CurrentAlarmId,
                                    ThresholdType = GetAlarmType(rr[2]),

                                    AlarmStatus = GetAlarmStatus(rr[1]),

                                    Hysteresis = rr[0 + ALARM_HYSTERESIS_OFFSET],
                                    AlarmDuration = TimeSpan.FromSeconds(new TwoWordsModBusValue(rr[6], rr[7]).UIntValue),
                                    SpecifiedTimeOut = (int)rr[0+ ALARM_TYMEOUT_OFFSET],
                                    OutputAlarm = GetAssignedOutputName((OUT_ALARM)outAlarm),

                                    UpperThresholdValue = CreateThresholdAlarmValueForSettings(CurrentAlarmId, upThreshValue),

                                    LowerThresholdValue = CreateThresholdAlarmValueForSettings(CurrentAlarmId, lowThreshValue),
                                });
                            }
                            else
                            {
                                // This failure result is kept and returned to the caller.
                                Result = new CmdResult(s_dev_name, Cfg.ServiceName, -1, string.Format("Unable to read the data"));
                            }
                        }
                        else
                        {
                            // The status read failed, so the settings read is skipped for this
                            // slot and the loop moves on to the next one.
                            Result = new CmdResult(s_dev_name, Cfg.ServiceName, -1, string.Format("Unable to read the data"));
                        }
                    }

                    // Success is returned only when no slot read failed in the loop.
                    if (Result == null)
                        Result = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
                }
                else
                {
                    // Reached when the protocol is not a ProtocolModBus or has no driver; the
                    // message matches the availability failure below.
                    Result = new Protocol.CmdResult(s_dev_name, Cfg.ServiceName, -1, string.Format("Device is not in good configuration, respective module not present"));
                }
            }
            else
            {
                // Reached only when CheckTheAvailablityOfThisService returns false.
                Result = new Protocol.CmdResult(s_dev_name, Cfg.ServiceName, -1, string.Format("Device is not in good configuration, respective module not present"));
            }


            // Every path above assigns Result, so a CmdResultOK or a CmdResult with code -1 is
            // returned, never null.
            return Result;
        }

        protected override void UpdateServiceValue(object cacheParam = null)
        {
        }

        /// <summary>
        /// Ignores Cfg and forwards the protocol to CheckModulePresence, so availability is
        /// whatever that method reports.
        /// </summary>
        public override bool CheckTheAvailablityOfThisService(ServiceCfg Cfg, Protocol.Protocol protocol)
        {
            return CheckModulePresence(protocol);
        }
        #endregion

        /// <summary>
        /// Builds an array of m_Occurences true values; for example, 4 gives {true, true, true,
        /// true}. The protocol argument is not consulted, so the slot count comes from
        /// configuration alone.
        /// </summary>
        public bool[] GetAvailableAlarmsPerOutput(Protocol.Protocol protocol)
        {
            return Enumerable.Range(0, m_Occurences).Select(idx => true).ToArray();
        }

        /// <summary>
        /// Returns true for any protocol argument, including null, so within this class the
        /// availability gate in ReadServiceForced always passes.
        /// </summary>
        public bool CheckModulePresence(Protocol.Protocol protocol)
        {
            return true;
        }
        #region private functions
        /// <summary>
        /// Maps the numeric alarm code from the two id registers to THRESHOLD_ALARMID, one case per
        /// known code. There is no default case, so any other value, including 0, returns the
        /// enum's 0 value.
        /// </summary>
        private THRESHOLD_ALARMID GetAlarmId(long alarmId)
        {
            THRESHOLD_ALARMID result =0;
            // The parameter is long, so codes above the ushort range, such as 100000 through
            // 110245, can be matched.
            switch (alarmId)
            {
                case 10000:
                    result = THRESHOLD_ALARMID.OVER_CURRENT;
                    break;
                case 10001:
                    result = THRESHOLD_ALARMID.UNDER_CURRENT;
                    break;
                case 10002:
                    result = THRESHOLD_ALARMID.EARTH_FAULT_CURRENT;
                    break;
                case 10003:
                    result = THRESHOLD_ALARMID.N_PHASE_LOW;
                    break;
                case 10004:
                    result = THRESHOLD_ALARMID.N_I1;
                    break;
                case 10010:
                    result = THRESHOLD_ALARMID.PERCENT_I_UNBALACE_OVER;
                    break;
                case 10023:
                    result = THRESHOLD_ALARMID.THDI1;
                    break;
                case 10024:
                    result = THRESHOLD_ALARMID.THDI2;
                    break;
                case 10025:
                    result = THRESHOLD_ALARMID.THDI3;
                    break;
                case 10026:
                    result = THRESHOLD_ALARMID.THDI1_1;
                    break;
                case 10027:
                    result = THRESHOLD_ALARMID.TDDI;
                    break;
                case 10033:
                    result = THRESHOLD_ALARMID.PERCENT_I_UNBALACE_UNDER;
                    break;
                case 10157:
                    result = THRESHOLD_ALARMID.CosPhi1;
                    break;
                case 10158:
                    result = THRESHOLD_ALARMID.CosPhi2;
                    break;
                case 10159:
                    result = THRESHOLD_ALARMID.CosPhi3;
                    break;
                case 30018:
                    result = THRESHOLD_ALARMID.DP1;
                    break;
                case 30020:
                    result = THRESHOLD_ALARMID.DP2;
                    break;
                case 30022:
                    result = THRESHOLD_ALARMID.DP3;
                    break;
                case 30024:
                    result = THRESHOLD_ALARMID.DQ1;
                    break;
                case 30034:
                    result = THRESHOLD_ALARMID.DQ2;
                    break;
                case 30036:
                    result = THRESHOLD_ALARMID.TanPhi1_System;
                    break;
                case 30037:
                    result = THRESHOLD_ALARMID.CosPhi2_LDLG;
                    break;
                case 30038:
                    result = THRESHOLD_ALARMID.TanPhi2_LDLG;
                    break;
                case 30039:
                    result = THRESHOLD_ALARMID.CosPhi3_LDLG;
                    break;
                case 30040:
                    result = THRESHOLD_ALARMID.TanPhi3_LDLG;
                    break;
                case 40014:
                    result = THRESHOLD_ALARMID.FREQUENCY_BAND;
                    break;
                case 40015:
                    result = THRESHOLD_ALARMID.FREQUENCY_EME;
                    break;
                case 65004:
                    result = THRESHOLD_ALARMID.INV_VAR_OUI;
                    break;
                case 65015:
                    result = THRESHOLD_ALARMID.TIP;
                    break;
                case 65082:
                    result = THRESHOLD_ALARMID.Farenheit;
                    break;
                case 65083:
                    result = THRESHOLD_ALARMID.Celsius;
                    break;
                case 65093:
                    result = THRESHOLD_ALARMID.Current_Crest_Factor_Reference;
                    break;
                case 75000:
                    result = THRESHOLD_ALARMID.BUS_INTERNAL_ERROR;
                    break;
                case 75001:
                    result = THRESHOLD_ALARMID.SECOND_V_OS;
                    break;
                case 75002:
                    result = THRESHOLD_ALARMID.SECONFD_A_OS;
                    break;
                case 75003:
                    result = THRESHOLD_ALARMID.VOLT_REF_0V;
                    break;
                case 75004:
                    result = THRESHOLD_ALARMID.Volt_ND_0V;
                    break;
                case 75005:
                    result = THRESHOLD_ALARMID.VOLT_NEUTRAL_0V;
                    break;
                case 75006:
                    result = THRESHOLD_ALARMID.VOLT_2PH_0V;
                    break;
                case 75007:
                    result = THRESHOLD_ALARMID.VOLT_1PH_0V;
                    break;
                case 75008:
                    result = THRESHOLD_ALARMID.CURRENT_REF_0A;
                    break;
                case 75009:
                    result = THRESHOLD_ALARMID.CURRENT_ND_0A;
                    break;
                case 75010:
                    result = THRESHOLD_ALARMID.CURRENT_NEUTRAL_0A;
                    break;
                case 75011:
                    result = THRESHOLD_ALARMID.CURRENT_2PH_0A;
                    break;
                case 75012:
                    result = THRESHOLD_ALARMID.CURRENT_1PH_0A;
                    break;
                case 75013:
                    result = THRESHOLD_ALARMID.HPF_V_COORD_CALCULATION_ERROR;
                    break;
                case 75014:
                    result = THRESHOLD_ALARMID.HPF_I_COORD_CALCULATION_ERROR;
                    break;
                case 75015:
                    result = THRESHOLD_ALARMID.NEG_AKTIV_POWER_ARITHMETIC_ERROR;
                    break;
                case 80000:
                    result = THRESHOLD_ALARMID.CARD_FAULT_RELAY_INT;
                    break;
                case 80001:
                    result = THRESHOLD_ALARMID.FIRST_WARNING_BATTERY;
                    break;
                case 80002:
                    result = THRESHOLD_ALARMID.SECOND_WARNING_BATTERY;
                    break;
                case 80003:
                    result = THRESHOLD_ALARMID.FIRST_WARNING_REAL_TIME_CLOCK;
                    break;
                case 80004:
                    result = THRESHOLD_ALARMID.SECOND_WARNING_REAL_TIME_CLOCK;
                    break;
                case 80005:
                    result = THRESHOLD_ALARMID.RATE_SWITCH_ERROR;
                    break;
                case 80006:
                    result = THRESHOLD_ALARMID.OUT_OF_SERVICE;
                    break;
                case 80007:
                    result = THRESHOLD_ALARMID.TARIF_EXTENSION_CARD_DEFECTIVE;
                    break;
                case 80016:
                    result = THRESHOLD_ALARMID.DO1;
                    break;
                case 80017:
                    result = THRESHOLD_ALARMID.DO2;
                    break;
                case 80018:
                    result = THRESHOLD_ALARMID.DO3;
                    break;
                case 80019:
                    result = THRESHOLD_ALARMID.DO4;
                    break;
                case 80028:
                    result = THRESHOLD_ALARMID.DI1;
                    break;
                case 80029:
                    result = THRESHOLD_ALARMID.DI2;
                    break;
                case 80030:
                    result = THRESHOLD_ALARMID.DI3;
                    break;
                case 80031:
                    result = THRESHOLD_ALARMID.DI4;
                    break;
                case 80032:
                    result = THRESHOLD_ALARMID.DI5;
                    break;
                case 80033:
                    result = THRESHOLD_ALARMID.DI6;
                    break;
                case 80034:
                    result = THRESHOLD_ALARMID.DI7;
                    break;
                case 80035:
                    result = THRESHOLD_ALARMID.DI8;
                    break;
                case 80044:
                    result = THRESHOLD_ALARMID.AOUT1;
                    break;
                case 80045:
                    result = THRESHOLD_ALARMID.AOUT2;
                    break;
                case 80046:
                    result = THRESHOLD_ALARMID.AOUT3;
                    break;
                case 80047:
                    result = THRESHOLD_ALARMID.AOUT4;
                    break;
                // Codes from 100000 upward exceed 65535, so they can only arrive through the
                // two-register id, never from a single register.
                case 100000:
                    result = THRESHOLD_ALARMID.OVER_VOLTAGE;
                    break;
                case 100001:
                    result = THRESHOLD_ALARMID.UNDER_VOLTAGE;
                    break;
                case 100002:
                    result = THRESHOLD_ALARMID.OVER_PHASE_VOLTAGE;
                    break;
                case 100003:
                    result = THRESHOLD_ALARMID.UNDER_PHASE_VOLTAGE;
                    break;
                case 100004:
                    result = THRESHOLD_ALARMID.N_V1;
                    break;
                case 100005:
                    result = THRESHOLD_ALARMID.N_V2;
                    break;
                case 100006:
                    result = THRESHOLD_ALARMID.N_V3;
                    break;
                case 100007:
                    result = THRESHOLD_ALARMID.N_V4;
                    break;
                case 100008:
                    result = THRESHOLD_ALARMID.N_V5;
                    break;
                case 100009:
                    result = THRESHOLD_ALARMID.N_V6;
                    break;
                case 110000:
                    result = THRESHOLD_ALARMID.SIGNED_ACTIVE_POWER;
                    break;
                case 110001:
                    result = THRESHOLD_ALARMID.SIGNED_REACTIVE_POWER;
                    break;
                case 110002:
                    result = THRESHOLD_ALARMID.POWER_APPARENT;
                    break;
                case 110003:
                    result = THRESHOLD_ALARMID.POWER_DISTORTION;
                    break;
                case 110004:
                    result = THRESHOLD_ALARMID.POWER_DISPACEMENT;
                    break;
                case 110005:
                    result = THRESHOLD_ALARMID.GENERATED_ACTIVE_POWER;
                    break;
                case 110006:
                    result = THRESHOLD_ALARMID.CONSUMED_ACTIVE_POWER;
                    break;
                case 110007:
                    result = THRESHOLD_ALARMID.GENERATED_REACTIVE_POWER;
                    break;
                case 110008:
                    result = THRESHOLD_ALARMID.CONSUMED_REACTIVE_POWER;
                    break;
                case 110012:
                    result = THRESHOLD_ALARMID.ACTIVE_POWER_PER_PHASE_SYSTEM;
                    break;
                case 110015:
                    result = THRESHOLD_ALARMID.REACTIVE_POWER_PER_PHASE_SYSTEM;
                    break;
                case 110030:
                    result = THRESHOLD_ALARMID.APPARENT_POWER_PER_PHASE_1;
                    break;
                case 110031:
                    result = THRESHOLD_ALARMID.APPARENT_POWER_PER_PHASE_2;
                    break;
                case 110032:
                    result = THRESHOLD_ALARMID.APPARENT_POWER_PER_PHASE_3;
                    break;
                case 110033:
                    result = THRESHOLD_ALARMID.ACTIVE_POWER_PER_PHASE_1;
                    break;
                case 110034:
                    result = THRESHOLD_ALARMID.ACTIVE_POWER_PER_PHASE_2;
                    break;
                case 110035:
                    result = THRESHOLD_ALARMID.ACTIVE_POWER_PER_PHASE_3;
                    break;
                case 110036:
                    result = THRESHOLD_ALARMID.REACTIVE_POWER_PER_PHASE_1;
                    break;
                case 110037:
                    result = THRESHOLD_ALARMID.REACTIVE_POWER_PER_PHASE_2;
                    break;
                case 110038:
                    result = THRESHOLD_ALARMID.REACTIVE_POWER_PER_PHASE_3;
                    break;
                case 110042:
                    result = THRESHOLD_ALARMID.ENR_ACTIVE_POWER_KWh;
                    break;
                case 110045:
                    result = THRESHOLD_ALARMID.ENR_REACTIVE_POWER_KvarH;
                    break;
                case 110228:
                    result = THRESHOLD_ALARMID.DWatt_Pd;
                    break;
                case 110229:
                    result = THRESHOLD_ALARMID.DVA_Pd;
                    break;
                case 110230:
                    result = THRESHOLD_ALARMID.DVA_Qd;
                    break;
                case 110231:
                    result = THRESHOLD_ALARMID.Ea_Pd;
                    break;
                case 110232:
                    result = THRESHOLD_ALARMID.Ea_Qd;
                    break;
                case 110233:
                    result = THRESHOLD_ALARMID.Ea_Sd;
                    break;
                case 110234:
                    result = THRESHOLD_ALARMID.PPart;
                    break;
                case 110235:
                    result = THRESHOLD_ALARMID.QPart;
                    break;
                case 110236:
                    result = THRESHOLD_ALARMID.DVA_PPart;
                    break;
                case 110237:
                    result = THRESHOLD_ALARMID.DVA_QPart;
                    break;
                case 110238:
                    result = THRESHOLD_ALARMID.DWatt_PPart;
                    break;
                case 110239:
                    result = THRESHOLD_ALARMID.DWatt_QPart;
                    break;
                case 110240:
                    result = THRESHOLD_ALARMID.Ea_PPart;
                    break;
                case 110241:
                    result = THRESHOLD_ALARMID.Ea_QPart;
                    break;
                case 110242:
                    result = THRESHOLD_ALARMID.Ea_SPart;
                    break;
                case 110243:
                    result = THRESHOLD_ALARMID.Sd;
                    break;
                case 110244:
                    result = THRESHOLD_ALARMID.SPart;
                    break;
                case 110245:
                    result = THRESHOLD_ALARMID.DVA_SPart;
                    break;
            }
            
            return result;
        }
        /// <summary>
        /// Reduces the type register rr[2] to a direction. Codes 1, 2 and 3 all become LowerUp, 4,
        /// 5 and 6 all become UpperDown, and 0 or any value above 6 stays NONE, so codes within a
        /// group are not told apart.
        /// </summary>
        private THRESHOLD_TYPE GetAlarmType(ushort type)
        {
            THRESHOLD_TYPE result = THRESHOLD_TYPE.NONE;

            switch (type)
            {
                // Code 0 leaves NONE in place, the same outcome as an unlisted code.
                case 0:
                    break;

                case 1:
                    result = THRESHOLD_TYPE.LowerUp;
                    break;
                case 2:
                    result = THRESHOLD_TYPE.LowerUp;
                    break;
                case 3:
                    result = THRESHOLD_TYPE.LowerUp;
                    break;

                case 4:
                    result = THRESHOLD_TYPE.UpperDown;
                    break;
                case 5:
                    result = THRESHOLD_TYPE.UpperDown;
                    break;
                case 6:
                    result = THRESHOLD_TYPE.UpperDown;
                    break;
            }
            return result;
        }
        /// <summary>
        /// Maps the status register rr[1]. Here 0 means Active rather than NONE, and only values
        /// above 3 produce NONE.
        /// </summary>
        private ALARM_STATUS GetAlarmStatus(ushort status)
        {
            ALARM_STATUS result = ALARM_STATUS.NONE;

            switch (status)
            {
                case 0:
                    result = ALARM_STATUS.Active;
                    break;
                case 1:
                    result = ALARM_STATUS.Inactive;
                    break;
                case 2:
                    result = ALARM_STATUS.Disabled;
                    break;
                case 3:
                    result = ALARM_STATUS.DispActiveNotSavedInEvents;
                    break;
            }

            return result;
        }
        /// <summary>
        /// Converts the settings-block output code to a display label, "Output 1" through "Output
        /// 8" for DOUT1 to DOUT8. NO_OUT and any unlisted code both give an empty string, so the
        /// label alone cannot tell them apart.
        /// </summary>
        private string GetAssignedOutputName(OUT_ALARM outAlarm)
        {
            string outName = string.Empty;
            switch (outAlarm)
            {
                case OUT_ALARM.DOUT1:
                    outName = "Output 1";
                    break;

                case OUT_ALARM.DOUT2:
                    outName = "Output 2";
                    break;

                case OUT_ALARM.DOUT3:
                    outName = "Output 3";
                    break;

                case OUT_ALARM.DOUT4:
                    outName = "Output 4";
                    break;

                case OUT_ALARM.DOUT5:
                    outName = "Output 5";
                    break;

                case OUT_ALARM.DOUT6:
                    outName = "Output 6";
                    break;

                case OUT_ALARM.DOUT7:
                    outName = "Output 7";
                    break;

                case OUT_ALARM.DOUT8:
                    outName = "Output 8";
                    break;

                // Gives the same empty label that outName already holds, so NO_OUT and unlisted
                // codes end up alike.
                case OUT_ALARM.NO_OUT:
                    outName = "";
                    break;
            }
           return outName;
        }
        #endregion

        #region IDiriAlarm values

        public override void RetrieveSettings(CThresholdAlarm thresholdAlarm, ProtocolModBus.ProtocolModBus m_ProtocolModBus, int indexOutputAlarm)
        {
        }

        /// <summary>
        /// Starts from the base class's value for this id and, only when that value is non-null,
        /// replaces it with a device-specific object built from the raw limit. Ids not listed, and
        /// cases that only break, keep the base result unchanged.
        /// </summary>
        public override CValue CreateThresholdAlarmValueForSettings(THRESHOLD_ALARMID alarmId, double currentValue)
        {
            CValue result =  base.CreateThresholdAlarmValueForSettings(alarmId, currentValue);

            // A null from the base is returned as is, so no listed id gets a value object unless
            // the base produces one first.
            if (result != null)
            {
                switch (alarmId)
                {
                    case THRESHOLD_ALARMID.N_I1:
                    case THRESHOLD_ALARMID.THDI1:
                    case THRESHOLD_ALARMID.THDI2:
                    case THRESHOLD_ALARMID.THDI3:
                    case THRESHOLD_ALARMID.THDI1_1:
                    case THRESHOLD_ALARMID.TDDI:
                        // Scales by 1000 into MilliAmps; raw 291 becomes 291000.
                        result = new CI()
                        {
                            MilliAmps = currentValue * 1000
                        };
                        break;
                    case THRESHOLD_ALARMID.PERCENT_I_UNBALACE_OVER:
                    case THRESHOLD_ALARMID.PERCENT_I_UNBALACE_UNDER:
                        // Divides by 100; raw 291 becomes a Percentage of 2.91.
                        result = new CPercentage()
                        {
                            Percentage = currentValue / 100.0
                        };
                        break;
                    case THRESHOLD_ALARMID.CosPhi1:
                    case THRESHOLD_ALARMID.CosPhi2:
                    case THRESHOLD_ALARMID.CosPhi3:
                        // Divides by 10 and narrows to float; raw 291 becomes 29.1 degrees.
                        result = new CPhi()
                        {
                            Degree = (float)(currentValue / 10.0)
                        };
                        break;
                    case THRESHOLD_ALARMID.DP1:
                    case THRESHOLD_ALARMID.DP2:
                    case THRESHOLD_ALARMID.DP3:
                    case THRESHOLD_ALARMID.DQ1:
                    case THRESHOLD_ALARMID.DQ2:
                        // Multiplies by 1000 and casts to ulong, dropping any fraction; raw 4101
                        // becomes 4101000. The raw limits come from non-negative registers, so the
                        // cast never sees a negative value.
                        result = new CEa()
                        {
                            Wh = (ulong)(currentValue * 1000)
                        };
                        break;
                    case THRESHOLD_ALARMID.BUS_INTERNAL_ERROR:
                    case THRESHOLD_ALARMID.SECOND_V_OS:
                    case THRESHOLD_ALARMID.SECONFD_A_OS:
                    case THRESHOLD_ALARMID.VOLT_REF_0V:
                    case THRESHOLD_ALARMID.CURRENT_REF_0A:
                    case THRESHOLD_ALARMID.CURRENT_ND_0A:
                    case THRESHOLD_ALARMID.CURRENT_NEUTRAL_0A:
                    case THRESHOLD_ALARMID.CURRENT_2PH_0A:
                        // Passes the raw value divided by 100 to the CpF constructor; 291 becomes
                        // 2.91.
                        result = new CpF(currentValue / 100.0);
                        break;
                    case THRESHOLD_ALARMID.CARD_FAULT_RELAY_INT:
                    case THRESHOLD_ALARMID.FIRST_WARNING_BATTERY:
                    case THRESHOLD_ALARMID.SECOND_WARNING_BATTERY:
                    case THRESHOLD_ALARMID.FIRST_WARNING_REAL_TIME_CLOCK:
                    case THRESHOLD_ALARMID.DI1:
                    case THRESHOLD_ALARMID.DI2:
                    case THRESHOLD_ALARMID.DI3:
                    case THRESHOLD_ALARMID.DI4:
                    case THRESHOLD_ALARMID.CosPhi2_LDLG:
                        // The raw value is used unscaled as Watts.
                        result = new CP()
                        {
                            Watts = currentValue
                        };
                        break;
                    case THRESHOLD_ALARMID.SECOND_WARNING_REAL_TIME_CLOCK:
                    case THRESHOLD_ALARMID.RATE_SWITCH_ERROR:
                    case THRESHOLD_ALARMID.OUT_OF_SERVICE:
                    case THRESHOLD_ALARMID.TARIF_EXTENSION_CARD_DEFECTIVE:
                    case THRESHOLD_ALARMID.DI5:
                    case THRESHOLD_ALARMID.DI6:
                    case THRESHOLD_ALARMID.DI7:
                    case THRESHOLD_ALARMID.DI8:
                    case THRESHOLD_ALARMID.CosPhi3_LDLG:
                        // The raw value is used unscaled as the var property.
                        result = new CQ()
                        {
                            @var = currentValue
                        };
                        break;
                    case THRESHOLD_ALARMID.DO1:
                    case THRESHOLD_ALARMID.DO2:
                    case THRESHOLD_ALARMID.DO3:
                    case THRESHOLD_ALARMID.DO4:
                    case THRESHOLD_ALARMID.AOUT1:
                    case THRESHOLD_ALARMID.AOUT2:
                    case THRESHOLD_ALARMID.AOUT3:
                    case THRESHOLD_ALARMID.AOUT4:
                        // The raw value is used unscaled as va.
                        result = new CS()
                        {
                            va = currentValue
                        };
                        break;
                    case THRESHOLD_ALARMID.POWER_DISTORTION:
                    case THRESHOLD_ALARMID.POWER_DISPACEMENT:
                    case THRESHOLD_ALARMID.CONSUMED_REACTIVE_POWER:
                    case THRESHOLD_ALARMID.DWatt_Pd:
                    case THRESHOLD_ALARMID.DVA_Pd:
                    case THRESHOLD_ALARMID.DVA_Qd:
                    case THRESHOLD_ALARMID.Ea_Pd:
                    case THRESHOLD_ALARMID.Ea_Qd:
                    case THRESHOLD_ALARMID.Ea_Sd:
                    case THRESHOLD_ALARMID.PPart:
                    case THRESHOLD_ALARMID.QPart:
                    case THRESHOLD_ALARMID.DVA_PPart:
                    case THRESHOLD_ALARMID.APPARENT_POWER_PER_PHASE_1:
                    case THRESHOLD_ALARMID.APPARENT_POWER_PER_PHASE_2:
                    case THRESHOLD_ALARMID.APPARENT_POWER_PER_PHASE_3:
                    case THRESHOLD_ALARMID.ACTIVE_POWER_PER_PHASE_1:
                    case THRESHOLD_ALARMID.ACTIVE_POWER_PER_PHASE_2:
                    case THRESHOLD_ALARMID.ACTIVE_POWER_PER_PHASE_3:
                    case THRESHOLD_ALARMID.REACTIVE_POWER_PER_PHASE_1:
                    case THRESHOLD_ALARMID.REACTIVE_POWER_PER_PHASE_2:
                    case THRESHOLD_ALARMID.REACTIVE_POWER_PER_PHASE_3:
                    case THRESHOLD_ALARMID.DVA_QPart:
                    case THRESHOLD_ALARMID.DWatt_PPart:
                    case THRESHOLD_ALARMID.DWatt_QPart:
                    case THRESHOLD_ALARMID.Ea_PPart:
                    case THRESHOLD_ALARMID.Ea_QPart:
                    case THRESHOLD_ALARMID.Ea_SPart:
                    case THRESHOLD_ALARMID.Sd:
                    case THRESHOLD_ALARMID.SPart:
                    case THRESHOLD_ALARMID.DVA_SPart:
                        // Multiplies by 1000 into MilliVolts; raw 230 becomes 230000.
                        result = new CU()
                        {
                            MilliVolts = currentValue * 1000
                        };
                        break;
                    case THRESHOLD_ALARMID.ACTIVE_POWER_PER_PHASE_SYSTEM:
                    case THRESHOLD_ALARMID.REACTIVE_POWER_PER_PHASE_SYSTEM:
                    case THRESHOLD_ALARMID.ENR_ACTIVE_POWER_KWh:
                    case THRESHOLD_ALARMID.ENR_REACTIVE_POWER_KvarH:
                        // Uses the same divide-by-100 conversion as the unbalance cases; raw 5000
                        // becomes 50.0.
                        result = new CPercentage()
                        {
                            Percentage = currentValue / 100.0
                        };
                        break;
                    case THRESHOLD_ALARMID.Volt_ND_0V:
                    case THRESHOLD_ALARMID.VOLT_NEUTRAL_0V:
                    case THRESHOLD_ALARMID.VOLT_2PH_0V:
                    case THRESHOLD_ALARMID.VOLT_1PH_0V:
                    case THRESHOLD_ALARMID.CURRENT_1PH_0A:
                    case THRESHOLD_ALARMID.HPF_V_COORD_CALCULATION_ERROR:
                    case THRESHOLD_ALARMID.HPF_I_COORD_CALCULATION_ERROR:
                    case THRESHOLD_ALARMID.NEG_AKTIV_POWER_ARITHMETIC_ERROR:
                        // These ids only break and keep whatever the base class returned.
                        break;
                    case THRESHOLD_ALARMID.FREQUENCY_BAND:
                    case THRESHOLD_ALARMID.FREQUENCY_EME:
                        // Divides by 10; raw 500 becomes 50.0 Hz.
                        result = new CFreq()
                        {
                            Hz = currentValue/10.0,
                        };
                        break;
                    case THRESHOLD_ALARMID.INV_VAR_OUI:
                    case THRESHOLD_ALARMID.Current_Crest_Factor_Reference:
                    case THRESHOLD_ALARMID.TIP:
                        // Like the group above, these ids keep the base class's value.
                        break;
                    case THRESHOLD_ALARMID.Celsius:
                    case THRESHOLD_ALARMID.Farenheit:
                        // Both temperature ids pass the raw value unscaled to the same CTemprature
                        // constructor.
                        result = new CTemprature(currentValue);               
                        break;
                }
            }

            // Holds the base value, a replacement built above, or null when the base returned
            // null.
            return result;
        }
        #endregion

    }
}
