/*
 * Describes a threshold alarm through its identifier, its current, upper and lower CValue
 * thresholds, threshold type, hysteresis, timeout, duration, status and the name of its output.
 */
using System;

namespace Rennetix.Services
{
    /// <summary>
    /// Threshold alarm
    /// </summary>
    public interface IThresholdAlarm : IAlarm, IValue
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
