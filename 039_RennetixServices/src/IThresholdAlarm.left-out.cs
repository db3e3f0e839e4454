/*
 * Declares the five threshold alarm ids and the contract for an alarm built on upper and lower
 * CValue thresholds, with hysteresis, timeout, output and status.
 */
using System;

namespace Rennetix.Services
{
    /// <summary>
    /// Each value is one less than the number in its name; for example, ALARM3 is 2.
    /// </summary>
    public enum THRESHOLD_ALARMID
    {
        ALARM1 = 0,
        ALARM2 = 1,
        ALARM3 = 2,
        ALARM4 = 3,
        ALARM5 = 4,
    }
    public interface IThresholdAlarm : IAlarm
    {
        THRESHOLD_ALARMID AlarmId { get; set; }
        CValue CurrentThresholdValue { get; set; }
        TimeSpan AlarmDuration { get; set; }
        ushort Hysteresis { get; set; }
        int SpecifiedTimeOut { get; set; }
        CValue UpperThresholdValue { get; set; }
        CValue LowerThresholdValue { get; set; }
        THRESHOLD_TYPE ThresholdType { get; set; }
        string OutputAlarm { get; set; }
        ALARM_STATUS AlarmStatus { get; set; }
    }
}
