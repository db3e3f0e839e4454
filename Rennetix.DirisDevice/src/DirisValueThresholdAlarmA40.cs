/*
 * Reads the threshold settings of one alarm output for a layout where each threshold is a value
 * register followed by a multiplier code. One ModBus read of 64 registers at m_R2Area is made.
 * Relative to the output's entry in alarmsAddressPerOutputSettings, the layout is: +1 lower value,
 * +2 its code, +3 upper value, +4 its code, +5 hysteresis, +6 timeout.
 * CheckTheAvailablityOfThisService is not overridden, so the base check for the input/output
 * option module applies.
 */
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System.Xml.Linq;
using log4net;

namespace Rennetix.DirisDevice
{
    public class DirisValueThresholdAlarmA40: DirisValueThresholdAlarms
    {
        const ushort ALARMS_SETTINGS_DATA_LEN = 64;              

        public DirisValueThresholdAlarmA40(XElement xml_node_param) : base(xml_node_param)
        {
            
        }

        public override void RetrieveSettings(CThresholdAlarm thresholdAlarm, ProtocolModBus.ProtocolModBus m_ProtocolModBus, int indexOutputAlarm)
        {
            ushort[] settingsValue = null;
            settingsValue = m_ProtocolModBus.ReadOperation(m_R2Area, ALARMS_SETTINGS_DATA_LEN);

            if (settingsValue != null)
            {
                // The multiplier code is read before its value so it can scale it.
                int multiplier = settingsValue[alarmsAddressPerOutputSettings[indexOutputAlarm] + 2];
                // For example, a raw 230 with code 1 becomes 230 × 1000 = 230000 before unit
                // conversion. Any code other than 1 or 2 leaves the raw value as it is.
                double lowerThresholdValue = settingsValue[alarmsAddressPerOutputSettings[indexOutputAlarm] + 1] * GetValueBasedOnMultiplier(multiplier);
                thresholdAlarm.LowerThresholdValue = CreateThresholdAlarmValueForSettings(thresholdAlarm.AlarmId, lowerThresholdValue);                

                int mutliplierUpperValue = settingsValue[alarmsAddressPerOutputSettings[indexOutputAlarm] + 4];
                double upperThresholdValue = settingsValue[alarmsAddressPerOutputSettings[indexOutputAlarm] + 3] * GetValueBasedOnMultiplier(mutliplierUpperValue);
                thresholdAlarm.UpperThresholdValue = CreateThresholdAlarmValueForSettings(thresholdAlarm.AlarmId, upperThresholdValue);

                // Hysteresis and timeout are copied raw, with no multiplier.
                thresholdAlarm.Hysteresis = settingsValue[alarmsAddressPerOutputSettings[indexOutputAlarm] + 5];

                thresholdAlarm.SpecifiedTimeOut = settingsValue[alarmsAddressPerOutputSettings[indexOutputAlarm] + 6]; 
            }
        }        
    }
}
