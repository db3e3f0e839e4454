/*
 * Alarm details for an RTC backup battery alarm, carrying the battery voltage exactly as passed to
 * the constructor.
 */
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CSystemRTCBackupBatteryAlarmSpecificData : CSpecificDataLogBase
    {
        public CSystemRTCBackupBatteryAlarmSpecificData(double batteryVoltage)
        {
            this.BatteryVoltage = batteryVoltage;
        }

        [DataMember]
        public double BatteryVoltage { get; set; }
    }
}
