/*
 * Combines alarm contracts with IValue, so each alarm status also exposes the shared value, unit,
 * update date and formatting members.
 */
using System.Collections.Generic;

namespace Rennetix.Services
{
    public interface IAlarmStatus : IAlarm, IValue
    {
        AlarmStatus AlarmStatus { get; }
    }

    public interface IAlarmsStatus : IAlarms, IValue
    {
        List<IAlarmStatus> AlarmsStatus { get; }
    }

    public interface IBasicAlarm : IAlarm, IValue
    {
        string AlarmID { get; set; }
        bool Status { get; set; }
    }
}
