/*
 * Reads the threshold settings of one alarm output for this device variant and stores them on a
 * CThresholdAlarm. RetrieveSettings makes one ModBus read of ALARMS_SETTINGS_DATA_LEN registers at
 * m_R2Area. It then takes the timeout, upper threshold, lower threshold and hysteresis from fixed
 * offsets after the output's entry in alarmsAddressPerOutputSettings, using raw register values
 * with no multiplier. The availability check is overridden to succeed every time, so the base
 * module-presence read never runs.
 */
using Rennetix.ProtocolModBus;
using System.Xml.Linq;
using Rennetix.Services;
using Rennetix.Protocol;
using log4net;

namespace Rennetix.DirisDevice
{
    public class DirisValueThresholdAlarmA10: DirisValueThresholdAlarms
    {
        const ushort ALARMS_SETTINGS_DATA_LEN = 6;

        public DirisValueThresholdAlarmA10(XElement xml_node_param) : base(xml_node_param)
        {
            
        }

        public override bool CheckTheAvailablityOfThisService(ServiceCfg Cfg, Protocol.Protocol protocol)
        {
            // Returns true without reading the device, so ReadServiceForced goes ahead even when
            // the option module is absent.
            return true;
        }

        public override void RetrieveSettings(CThresholdAlarm thresholdAlarm, ProtocolModBus.ProtocolModBus m_ProtocolModBus, int indexOutputAlarm)
        {
            ushort[] settingsValue = null;
            settingsValue = m_ProtocolModBus.ReadOperation(m_R2Area, ALARMS_SETTINGS_DATA_LEN);

            // A failed read leaves every setting on the alarm untouched.
            if (settingsValue != null)
            {
                // Offsets +1 to +4 from the output's settings entry must fall inside the six
                // returned registers. For example, entry 1 reads indices 2 to 5.
                thresholdAlarm.SpecifiedTimeOut = settingsValue[alarmsAddressPerOutputSettings[indexOutputAlarm] + 1];

                double upperThresholdValue = settingsValue[alarmsAddressPerOutputSettings[indexOutputAlarm] + 2];
                thresholdAlarm.UpperThresholdValue = CreateThresholdAlarmValueForSettings(thresholdAlarm.AlarmId, upperThresholdValue);
                double lowerThresholdValue = settingsValue[alarmsAddressPerOutputSettings[indexOutputAlarm] + 3];
                thresholdAlarm.LowerThresholdValue = CreateThresholdAlarmValueForSettings(thresholdAlarm.AlarmId, lowerThresholdValue);

                thresholdAlarm.Hysteresis = settingsValue[alarmsAddressPerOutputSettings[indexOutputAlarm] + 4];
            }
        }        
    }
}
