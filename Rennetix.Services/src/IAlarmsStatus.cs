using System.Collections.Generic;

namespace Rennetix.Services
{
    /// <summary>
    /// Status of a list of alarms
    /// </summary>
    public interface IAlarmsStatus : IAlarms, IValue
    {
        /// <summary>
        /// There is only a getter, but the returned list stays mutable, so callers can add or
        /// remove alarms.
        /// </summary>
        List<IAlarmStatus> AlarmsStatus { get; }
    }
}
