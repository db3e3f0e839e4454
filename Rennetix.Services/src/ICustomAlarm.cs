/*
 * Describes a user-defined alarm through its identifier, type, severity, status and verification
 * values, plus its start date and duration.
 */
using System;

namespace Rennetix.Services
{
    /// <summary>
    /// Custom alarm
    /// </summary>
    public interface ICustomAlarm : IAlarm, IValue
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
