/*
 * Reads the threshold settings of one alarm output for this variant. It uses the same 64-register
 * layout as A40: lower value and multiplier code at +1/+2, upper value and code at +3/+4,
 * hysteresis at +5 and timeout at +6 from the output's settings entry. Each threshold is scaled by
 * GetValueBasedOnMultiplier and then converted by CreateThresholdAlarmValueForSettings.
 * Availability is left to the base module-presence check.
 */
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System.Xml.Linq;
using log4net;

namespace Rennetix.DirisDevice
{
    public class DirisValueThresholdAlarmA60: DirisValueThresholdAlarms
    {
        private const ushort ALARMS_SETTINGS_DATA_LEN = 64;

        public DirisValueThresholdAlarmA60(XElement xml_node_param) : base(xml_node_param)
        {            
        }

        public override void RetrieveSettings(CThresholdAlarm thresholdAlarm, ProtocolModBus.ProtocolModBus m_ProtocolModBus, int indexOutputAlarm)
        {
            ushort[] settingsValue = null;
            settingsValue = m_ProtocolModBus.ReadOperation(m_R2Area, ALARMS_SETTINGS_DATA_LEN);
            
            // If the read returns null, none of the alarm's settings are assigned.
            if (settingsValue != null)
            {                
                int multiplier = settingsValue[alarmsAddressPerOutputSettings[indexOutputAlarm] + 2];
                // Code 2 turns a raw 5 into 5 × 1000000 = 5000000.
                double lowerThresholdValue = settingsValue[alarmsAddressPerOutputSettings[indexOutputAlarm] + 1] * GetValueBasedOnMultiplier(multiplier);
                thresholdAlarm.LowerThresholdValue = CreateThresholdAlarmValueForSettings(thresholdAlarm.AlarmId, lowerThresholdValue);

                 int mutliplierUpperValue = settingsValue[alarmsAddressPerOutputSettings[indexOutputAlarm] + 4];
                double upperThresholdValue = settingsValue[alarmsAddressPerOutputSettings[indexOutputAlarm] + 3] * GetValueBasedOnMultiplier(mutliplierUpperValue);
               
                thresholdAlarm.UpperThresholdValue = CreateThresholdAlarmValueForSettings(thresholdAlarm.AlarmId, upperThresholdValue);

                thresholdAlarm.Hysteresis = settingsValue[alarmsAddressPerOutputSettings[indexOutputAlarm] + 5];

                // The highest offset read is the entry plus 6, so each settings entry must be at
                // most 57 to stay inside the 64 registers.
                thresholdAlarm.SpecifiedTimeOut = settingsValue[alarmsAddressPerOutputSettings[indexOutputAlarm] + 6];
            }
        }       
    }
}
