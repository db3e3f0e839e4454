/*
 * Declares the severity scale and the property contract for a custom alarm, which extends IAlarm
 * with id, type, status, verification and timing.
 */
using System;

namespace Rennetix.Services
{
    /// <summary>
    /// Implicit numbering makes Info 0, NonCriticalAlarm 1 and CriticalAlarm 2.
    /// </summary>
    public enum ALARM_SEVERITY
    {
        Info,
        NonCriticalAlarm,
        CriticalAlarm,
    }
    public interface ICustomAlarm : IAlarm
    {
        string AlarmId { get; set; }
        ALARM_TYPE AlarmType { get; set; }

        ALARM_SEVERITY AlarmSeverity { get; set; }
        ALARM_STATUS AlarmStatus { get; set; } 

        ALARM_VERIFIED AlarmVerification { get; set; }

        DateTime StartDate { get; set; }
        TimeSpan Duration { get; set; }
    }
}
