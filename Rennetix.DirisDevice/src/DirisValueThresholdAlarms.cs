/*
 * Turns a Diris device's threshold-alarm registers and XML configuration into a list of
 * CThresholdAlarm objects. The constructor reads the settings-area address and two comma-separated
 * offset lists from XML attributes. ReadServiceForced checks for the input/output option module,
 * keeps the ModBus protocol and issues the read. UpdateServiceValue walks alarmsAddressList and
 * decodes each output's live block through RetrieveAlarmInformation, which calls the subclass
 * RetrieveSettings for the configured thresholds. Two switch-based converters map raw numbers to
 * typed values, scaling live readings and settings differently.
 */
using log4net;
using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    public abstract class DirisValueThresholdAlarms : DeviceValue
    {        
        /// <summary>
        /// Start of the four option registers that CheckModulePresence scans.
        /// </summary>
        private const int OPTIONS_START_ADDRESS = 0x0102;     //258
        private const int OPTIONS_REGISTERS_LENGTH = 4;
        /// <summary>
        /// Option code whose presence in any option register marks the module as fitted.
        /// </summary>
        private const int INPUT_OUPUT_OPTION = 0x0020;
        /// <summary>
        /// Base address of the settings area that subclasses read in RetrieveSettings. It stays 0
        /// when the XML attribute is missing or does not parse.
        /// </summary>
        protected ushort m_R2Area;        
        public const string XML_ATTR_ADDRESSR2AREA = "AddressSettingArea";
        private const string XML_ATTR_ALARMS_ADDRESSES_PER_OUTPUT_LIST = "AlarmsAddressesPerOutputList";
        private const string XML_ATTR_ALARMS_ADDRESSES_PER_OUTPUT_SETTING = "AlarmsAddressesPerOutputSetting";

        /// <summary>
        /// Each variant reads its own settings layout and fills the threshold values, hysteresis
        /// and timeout of the given alarm.
        /// </summary>
        public abstract void RetrieveSettings(CThresholdAlarm thresholdAlarm, ProtocolModBus.ProtocolModBus m_ProtocolModBus, int indexOutputAlarm);

        /// <summary>
        /// Register offset of each output's live alarm block inside ValueAsRegisters, one entry per
        /// output. With the default single 0, UpdateServiceValue decodes one output at offset 0.
        /// </summary>
        protected int[] alarmsAddressList = new int[1];
        /// <summary>
        /// Offset of each output's settings block inside the register array read by
        /// RetrieveSettings, indexed by the same output index as alarmsAddressList.
        /// </summary>
        protected int[]  alarmsAddressPerOutputSettings = new int[1];
        /// <summary>
        /// Set in ReadServiceForced and passed to RetrieveSettings, so settings reads depend on
        /// ReadServiceForced having run first.
        /// </summary>
        ProtocolModBus.ProtocolModBus m_ProtocolModBus = null;

        ILog m_Log = LogManager.GetLogger(typeof(DirisValueThresholdAlarms));

        public DirisValueThresholdAlarms(XElement xml_node_param)
        {
            // Both values are created up front so UpdateServiceValue can cast them without a null
            // check on the object itself.
            m_serviceValue = new CThresholdAlarms();
            m_protoValue = new ModBusValue();

            if (xml_node_param != null)
            {
                XAttribute attr = xml_node_param.Attribute(XML_ATTR_ADDRESSR2AREA);

                if (attr != null)
                {
                    // On failure m_R2Area stays 0 and an error is logged.
                    if (!DirisValueCommonUtilityFunctions.TryParseAddress(attr.Value, out m_R2Area))// unsigned short (0xHHLL)
                    {
                        m_Log.Error(String.Format("Error in parameter {0} for service Threshold Alarm", XML_ATTR_ADDRESSR2AREA));
                    }
                }                
                   
                // Each list must contain at least six comma-separated numbers. The pattern is not
                // anchored, so the whole attribute is split and every piece is parsed, giving one
                // array entry per piece.
                attr = xml_node_param.Attribute(XML_ATTR_ALARMS_ADDRESSES_PER_OUTPUT_LIST);
                if (attr != null)
                {
                    // When the pattern does not match, the array keeps its one-element default.
                    if (!Regex.IsMatch(attr.Value, @"(\d+,){5}\d+", RegexOptions.IgnorePatternWhitespace))
                    {
                    }
                    else
                    {
                        alarmsAddressList = attr.Value.Split(',').Select(s => int.Parse(s)).ToArray();
                    }
                }

                // Parsed the same way as the address list, and it should have one entry per output
                // so both arrays share an index.
                attr = xml_node_param.Attribute(XML_ATTR_ALARMS_ADDRESSES_PER_OUTPUT_SETTING);
                if (attr != null)
                {
                    if (!Regex.IsMatch(attr.Value, @"(\d+,){5}\d+", RegexOptions.IgnorePatternWhitespace))
                    {
                    }
                    else
                    {
                        alarmsAddressPerOutputSettings = attr.Value.Split(',').Select(s => int.Parse(s)).ToArray();
                    }
                }
            }
            else
            {
            }
        }

        public override bool CheckTheAvailablityOfThisService(ServiceCfg Cfg, Protocol.Protocol protocol)
        {
            // Uses the hardware check, which the A10 and A20 variants replace with a constant
            // true.
            return CheckModulePresence(protocol);
        }

        /// <summary>
        /// Reads OPTIONS_REGISTERS_LENGTH registers from OPTIONS_START_ADDRESS and reports true as
        /// soon as one of them equals INPUT_OUPUT_OPTION. A null read returns false.
        /// </summary>
        private bool CheckModulePresence(Protocol.Protocol protocol)
        {
            ushort[] values = null;
            bool result = false;
            // The protocol is expected to be the ModBus implementation, since its ReadOperation is
            // called directly.
            ProtocolModBus.ProtocolModBus Proto = protocol as ProtocolModBus.ProtocolModBus;
            values = Proto.ReadOperation(OPTIONS_START_ADDRESS, OPTIONS_REGISTERS_LENGTH);

            if (values != null)
            {                
                foreach (ushort v in values)
                {
                    if (v == (ushort)INPUT_OUPUT_OPTION)
                    {
                        result = true;
                        break;
                    }
                }
            }

            return result;
        }

        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult cr = null;

            // When the module is missing, a CmdResult with code -1 is returned instead of reading.
            if (CheckTheAvailablityOfThisService(Cfg, Protocol))
            {
                // Stores the protocol for later RetrieveSettings calls made while decoding the
                // alarms.
                m_ProtocolModBus = Protocol as ProtocolModBus.ProtocolModBus;
                // With no driver, cr stays null and nothing is read.
                if (m_ProtocolModBus.Driver != null)
                    cr = Protocol.ReadServiceForced(s_dev_name, Cfg, null, null);
            }
            else
                cr = new CmdResult(s_dev_name, Cfg.ServiceName, -1, string.Format("Device is not in good configuration, respective module not present"));

            return cr;
        }

        /// <summary>
        /// Rebuilds the alarm list from the latest registers. Each output's block spans seven
        /// registers from its alarmsAddressList offset: low alarm ID, two words of the low value,
        /// high alarm ID, two words of the high value, and the duration in seconds.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            CThresholdAlarms p_CThresholdAlarms = new CThresholdAlarms();

            ModBusValue mBValue = m_protoValue as ModBusValue;

            // If no registers were read, the service value becomes an empty collection.
            if (mBValue.ValueAsRegisters != null)
            {
                (m_serviceValue as CThresholdAlarms).ThresholdAlarms.Clear();

                // Outputs whose block holds no alarm ID come back as null and are left out of the
                // list.
                for(int outpAlarmtIndex = 0; outpAlarmtIndex < alarmsAddressList.Length; outpAlarmtIndex++)
                {
                    CThresholdAlarm thresholdAlarm = RetrieveAlarmInformation(mBValue, outpAlarmtIndex);

                    if (thresholdAlarm != null)
                        p_CThresholdAlarms.ThresholdAlarms.Add(thresholdAlarm);
                }
            }

            // Replaces the service value with the new collection, so the Clear above affects only
            // the previous object.
            m_serviceValue = p_CThresholdAlarms;
        }

        /// <summary>
        /// Returns null when both alarm IDs are zero. Otherwise it returns one alarm, which also
        /// has its settings read through RetrieveSettings. For example, offset 10 reads the IDs at
        /// 10 and 13, the values at 11–12 and 14–15, and the duration at 16.
        /// </summary>
        private CThresholdAlarm RetrieveAlarmInformation(ModBusValue modbus_value, int outputAlarmIndex)
        {
            CThresholdAlarm thresholdAlarm = null;
           
            int alarmIdLow = modbus_value.ValueAsRegisters[alarmsAddressList[outputAlarmIndex]];            
            int alarmIdHigh = modbus_value.ValueAsRegisters[alarmsAddressList[outputAlarmIndex] + 3];           
 
            // A positive ID is the alarm type, cast to THRESHOLD_ALARMID and used to choose the
            // unit conversion.
            if (alarmIdLow > 0)
            {
                thresholdAlarm = new CThresholdAlarm();
                thresholdAlarm.ThresholdType = THRESHOLD_TYPE.THRESHOLD_LOW;               
                thresholdAlarm.AlarmId = (THRESHOLD_ALARMID)alarmIdLow;
                ushort HighWord = modbus_value.ValueAsRegisters[alarmsAddressList[outputAlarmIndex] + 1];
                ushort LowWord = modbus_value.ValueAsRegisters[alarmsAddressList[outputAlarmIndex] + 2];
                // The first register is passed as the high word and the next as the low word.
                // UIntValue is then the raw reading.
                TwoWordsModBusValue tmpObj = new TwoWordsModBusValue(HighWord, LowWord);
                double thresholdAlarmValue = tmpObj.UIntValue;
                thresholdAlarm.CurrentThresholdValue = CreateThresholdAlarmValue(thresholdAlarm.AlarmId, thresholdAlarmValue);
            }

            // When both IDs are set, this new object replaces the low alarm, so the result
            // describes the high threshold.
            if (alarmIdHigh > 0)
            {
                thresholdAlarm = new CThresholdAlarm();
                thresholdAlarm.ThresholdType = THRESHOLD_TYPE.THRESHOLD_HIGH;
                thresholdAlarm.AlarmId = (THRESHOLD_ALARMID)alarmIdHigh;
                ushort HighWord = modbus_value.ValueAsRegisters[alarmsAddressList[outputAlarmIndex] + 4];
                ushort LowWord = modbus_value.ValueAsRegisters[alarmsAddressList[outputAlarmIndex] + 5];
                TwoWordsModBusValue tmpObj = new TwoWordsModBusValue(HighWord, LowWord);
                double thresholdAlarmValue = tmpObj.UIntValue;
                thresholdAlarm.CurrentThresholdValue = CreateThresholdAlarmValue(thresholdAlarm.AlarmId, thresholdAlarmValue);
            }

            if (alarmIdLow > 0 || alarmIdHigh > 0)
            {
                // Output names are 1-based, so index 0 gives "Output1".
                thresholdAlarm.OutputAlarm = "Output" + ( outputAlarmIndex + 1);
                thresholdAlarm.AlarmDuration = TimeSpan.FromSeconds(modbus_value.ValueAsRegisters[alarmsAddressList[outputAlarmIndex] + 6]);                
                thresholdAlarm.AlarmStatus = ALARM_STATUS.ALARM_ENABLED;
                // This makes a second device read per active output, using the protocol stored by
                // ReadServiceForced.
                RetrieveSettings(thresholdAlarm, m_ProtocolModBus, outputAlarmIndex);
            }

            return thresholdAlarm;
        }        

        /// <summary>
        /// Maps a multiplier code to a factor: 1 gives 1000, 2 gives 1000000, and any other code,
        /// including 0, gives 1.
        /// </summary>
        public long GetValueBasedOnMultiplier(int multiplier)
        {
            int multiplierValue = 1;
            if (multiplier == 1)
                multiplierValue = (int)1E+3;

            if (multiplier == 2)
                multiplierValue = (int)1E+6;

            return multiplierValue;
        }

        /// <summary>
        /// Converts a live raw reading into a typed value. For example, voltage raw 23000 gives
        /// 230000 mV, frequency raw 50000 gives 50 Hz, and temperature raw 215 gives 21.5. RS and
        /// unlisted IDs return null.
        /// </summary>
        CValue CreateThresholdAlarmValue(THRESHOLD_ALARMID alarmId, double currentValue)
        {
            CValue newThresholdAlarmValue = null;

            switch(alarmId)
            {
                // Current readings are used as milliamps without scaling.
                case THRESHOLD_ALARMID.MI:
                case THRESHOLD_ALARMID.MIMX:
                case THRESHOLD_ALARMID.MINN:
                case THRESHOLD_ALARMID.MIADM:
                    newThresholdAlarmValue = new CI();
                    (newThresholdAlarmValue as CI).MilliAmps = currentValue;
                    break;
                // Voltage readings are multiplied by 10 to get millivolts.
                case THRESHOLD_ALARMID.MU:
                case THRESHOLD_ALARMID.MUMX:
                case THRESHOLD_ALARMID.MUMN:
                    newThresholdAlarmValue = new CU();
                    (newThresholdAlarmValue as CU).MilliVolts = currentValue * 10;
                    break;
                // Power and frequency readings are divided by 1000.
                case THRESHOLD_ALARMID.MP:
                    newThresholdAlarmValue = new CP();
                    (newThresholdAlarmValue as CP).Watts = (currentValue / 1000.0);
                    break;
                case THRESHOLD_ALARMID.MQ:
                    newThresholdAlarmValue = new CQ();
                    (newThresholdAlarmValue as CQ).var = (currentValue / 1000.0);
                    break;
                case THRESHOLD_ALARMID.MS:
                    newThresholdAlarmValue = new CS();
                    (newThresholdAlarmValue as CS).va = (currentValue / 1000.0);
                    break;
                case THRESHOLD_ALARMID.MF:
                    newThresholdAlarmValue = new CFreq();
                    (newThresholdAlarmValue as CFreq).Hz = (currentValue / 1000.0);
                    break;                
                case THRESHOLD_ALARMID.VTI1:
                case THRESHOLD_ALARMID.ITI1:
                case THRESHOLD_ALARMID.VTU1:
                case THRESHOLD_ALARMID.VTU1P:
                case THRESHOLD_ALARMID.ITU1:
                case THRESHOLD_ALARMID.ITU1P:
                case THRESHOLD_ALARMID.VTI3:
                case THRESHOLD_ALARMID.ITI3:
                case THRESHOLD_ALARMID.VTI3P:
                case THRESHOLD_ALARMID.VTU3:
                case THRESHOLD_ALARMID.ITU3:
                case THRESHOLD_ALARMID.ITU3P:
                    newThresholdAlarmValue = new CTHD();
                    (newThresholdAlarmValue as CTHD).Percent = (currentValue / 1000.0);
                    break;                
                // The timer reading is divided by 100.
                case THRESHOLD_ALARMID.ALARMTIMER:
                    newThresholdAlarmValue = new CTimeCounter(currentValue / 100);
                    break;
                case THRESHOLD_ALARMID.MUT:
                case THRESHOLD_ALARMID.MUT_H:
                case THRESHOLD_ALARMID.MUT_L:
                    newThresholdAlarmValue = new CU();
                    (newThresholdAlarmValue as CU).MilliVolts = currentValue * 10;
                    break;
                // The MPA and MQA readings are used unscaled, unlike MP and MQ.
                case THRESHOLD_ALARMID.MPA:
                    newThresholdAlarmValue = new CP();
                    (newThresholdAlarmValue as CP).Watts = (currentValue);
                    break;
                case THRESHOLD_ALARMID.MQA:
                    newThresholdAlarmValue = new CQ();
                    (newThresholdAlarmValue as CQ).var = (currentValue);
                    break;
                case THRESHOLD_ALARMID.MFA:
                case THRESHOLD_ALARMID.MFD:
                    newThresholdAlarmValue = new CpF(currentValue);
                    break;
                case THRESHOLD_ALARMID.RI:
                case THRESHOLD_ALARMID.T1:
                case THRESHOLD_ALARMID.T2:
                case THRESHOLD_ALARMID.T3:
                    newThresholdAlarmValue = new CTemprature(currentValue / 10.0);
                    break;
                case THRESHOLD_ALARMID.MPD:
                    newThresholdAlarmValue = new CP();
                    (newThresholdAlarmValue as CP).Watts = (currentValue / 1000.0);
                    break;
                case THRESHOLD_ALARMID.MQD:
                    newThresholdAlarmValue = new CQ();
                    (newThresholdAlarmValue as CQ).var = (currentValue / 1000.0);
                    break;
                case THRESHOLD_ALARMID.MSD:
                    newThresholdAlarmValue = new CS();
                    (newThresholdAlarmValue as CS).va = (currentValue / 1000.0);
                    break;
                // RS falls through with no value, like any unlisted ID.
                case THRESHOLD_ALARMID.RS:
                    break;
                default:
                    break;
            }

            return newThresholdAlarmValue;
        }

        /// <summary>
        /// Converts a settings value into a typed value with scales that differ from the live
        /// converter. Currents and voltages are multiplied by 1000 to get milli units. Power, THD,
        /// the timer and temperatures stay raw. Frequency is divided by 10, so raw 500 gives 50 Hz,
        /// and MFA/MFD are divided by 100. RS and unlisted IDs return null, leaving that threshold
        /// unset.
        /// </summary>
        public virtual CValue CreateThresholdAlarmValueForSettings(THRESHOLD_ALARMID alarmId, double currentValue)
        {
            CValue newThresholdAlarmValue = null;

            switch (alarmId)
            {
                case THRESHOLD_ALARMID.MI:
                case THRESHOLD_ALARMID.MIMX:
                case THRESHOLD_ALARMID.MINN:
                case THRESHOLD_ALARMID.MIADM:
                    newThresholdAlarmValue = new CI();
                    (newThresholdAlarmValue as CI).MilliAmps = currentValue * (1E+3);
                    break;
                case THRESHOLD_ALARMID.MU:
                case THRESHOLD_ALARMID.MUMX:
                case THRESHOLD_ALARMID.MUMN:
                    newThresholdAlarmValue = new CU();
                    (newThresholdAlarmValue as CU).MilliVolts = currentValue * (1E+3);
                    break;
                case THRESHOLD_ALARMID.MP:
                    newThresholdAlarmValue = new CP();
                    (newThresholdAlarmValue as CP).Watts = (currentValue);
                    break;
                case THRESHOLD_ALARMID.MQ:
                    newThresholdAlarmValue = new CQ();
                    (newThresholdAlarmValue as CQ).var = (currentValue);
                    break;
                case THRESHOLD_ALARMID.MS:
                    newThresholdAlarmValue = new CS();
                    (newThresholdAlarmValue as CS).va = (currentValue);
                    break;
                case THRESHOLD_ALARMID.MF:
                    newThresholdAlarmValue = new CFreq();
                    (newThresholdAlarmValue as CFreq).Hz = (currentValue / 10.0);
                    break;
                case THRESHOLD_ALARMID.VTI1:
                case THRESHOLD_ALARMID.ITI1:
                case THRESHOLD_ALARMID.VTU1:
                case THRESHOLD_ALARMID.VTU1P:
                case THRESHOLD_ALARMID.ITU1:
                case THRESHOLD_ALARMID.ITU1P:
                case THRESHOLD_ALARMID.VTI3:
                case THRESHOLD_ALARMID.ITI3:
                case THRESHOLD_ALARMID.VTI3P:
                case THRESHOLD_ALARMID.VTU3:
                case THRESHOLD_ALARMID.ITU3:
                case THRESHOLD_ALARMID.ITU3P:
                    newThresholdAlarmValue = new CTHD();
                    (newThresholdAlarmValue as CTHD).Percent = (currentValue);
                    break;
                case THRESHOLD_ALARMID.ALARMTIMER:
                    newThresholdAlarmValue = new CTimeCounter(currentValue);
                    break;
                case THRESHOLD_ALARMID.MUT:
                case THRESHOLD_ALARMID.MUT_H:
                case THRESHOLD_ALARMID.MUT_L:
                    newThresholdAlarmValue = new CU();
                    (newThresholdAlarmValue as CU).MilliVolts = (currentValue) * (1E+3);
                    break;
                case THRESHOLD_ALARMID.MPA:
                    newThresholdAlarmValue = new CP();
                    (newThresholdAlarmValue as CP).Watts = (currentValue);
                    break;
                case THRESHOLD_ALARMID.MQA:
                    newThresholdAlarmValue = new CQ();
                    (newThresholdAlarmValue as CQ).var = (currentValue);
                    break;
                case THRESHOLD_ALARMID.MFA:
                case THRESHOLD_ALARMID.MFD:
                    // Raw 95 gives 0.95.
                    newThresholdAlarmValue = new CpF(currentValue / 100.0);
                    break;
                case THRESHOLD_ALARMID.RI:
                case THRESHOLD_ALARMID.T1:
                case THRESHOLD_ALARMID.T2:
                case THRESHOLD_ALARMID.T3:
                    newThresholdAlarmValue = new CTemprature(currentValue);
                    break;
                case THRESHOLD_ALARMID.MPD:
                    newThresholdAlarmValue = new CP();
                    (newThresholdAlarmValue as CP).Watts = (currentValue);                
                    break;
                case THRESHOLD_ALARMID.MQD:
                    newThresholdAlarmValue = new CQ();
                    (newThresholdAlarmValue as CQ).var = (currentValue);
                    break;
                case THRESHOLD_ALARMID.MSD:
                    newThresholdAlarmValue = new CS();
                    (newThresholdAlarmValue as CS).va = (currentValue);
                    break;
                // Subclasses can override this method to change any of these scales per device
                // variant.
                case THRESHOLD_ALARMID.RS:
                    break;
                default:
                    break;
            }

            return newThresholdAlarmValue;
        }        
    }
}
