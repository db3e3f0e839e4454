/*
 * Reads the threshold settings of one alarm output for this device variant, declared without an
 * access modifier and so internal to its assembly. One ModBus read of ALARMS_SETTINGS_DATA_LEN
 * registers at m_R2Area supplies every field. Relative to the output's entry in
 * alarmsAddressPerOutputSettings, +1 is the timeout, +2 upper, +3 lower and +4 hysteresis, all
 * used as raw values. Like the A10 variant, it reports the service as available without checking
 * the option module.
 */
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using Rennetix.Protocol;
using System.Xml.Linq;
using log4net;

namespace Rennetix.DirisDevice
{
    class DirisValueThresholdAlarmA20 : DirisValueThresholdAlarms
    {
        const ushort ALARMS_SETTINGS_DATA_LEN = 6;              

        public DirisValueThresholdAlarmA20(XElement xml_node_param) : base(xml_node_param)
        {
            
        }

        public override bool CheckTheAvailablityOfThisService(ServiceCfg Cfg, Protocol.Protocol protocol)
        {
            // Skips the base CheckModulePresence register read entirely.
            return true;
        }

        public override void RetrieveSettings(CThresholdAlarm thresholdAlarm, ProtocolModBus.ProtocolModBus m_ProtocolModBus, int indexOutputAlarm)
        {
            ushort[] settingsValue = null;
            settingsValue = m_ProtocolModBus.ReadOperation(m_R2Area, ALARMS_SETTINGS_DATA_LEN);

            // On a null read the alarm keeps whatever thresholds it already had, which are null
            // for a freshly built alarm.
            if (settingsValue != null)
            {
                thresholdAlarm.SpecifiedTimeOut = settingsValue[alarmsAddressPerOutputSettings[indexOutputAlarm] + 1];

                // The upper threshold sits before the lower one in this layout, the reverse of the
                // A40/A60 order.
                double upperThresholdValue = settingsValue[alarmsAddressPerOutputSettings[indexOutputAlarm] + 2];
                thresholdAlarm.UpperThresholdValue = CreateThresholdAlarmValueForSettings(thresholdAlarm.AlarmId, upperThresholdValue);
                double lowerThresholdValue = settingsValue[alarmsAddressPerOutputSettings[indexOutputAlarm] + 3];
                thresholdAlarm.LowerThresholdValue = CreateThresholdAlarmValueForSettings(thresholdAlarm.AlarmId, lowerThresholdValue);

                thresholdAlarm.Hysteresis = settingsValue[alarmsAddressPerOutputSettings[indexOutputAlarm] + 4];
            }
        }        
    }
}
