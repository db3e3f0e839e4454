namespace Rennetix.Services
{
    /// <summary>
    /// Status of an alarm
    /// </summary>
    public interface IAlarmStatus : IAlarm, IValue
    {
        /// <summary>
        /// Read-only; the status cannot be written through this contract.
        /// </summary>
        AlarmStatus AlarmStatus { get; }
    }
}
