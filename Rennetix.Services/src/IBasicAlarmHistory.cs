namespace Rennetix.Services
{
    /// <summary>
    /// History item of a basic alarm
    /// </summary>
    public interface IBasicAlarmHistory : IAlarm, IValue, IHistoryItem
    {
        /// <summary>
        /// The timestamp comes from IHistoryItem.HistoryDateTime, which is nullable.
        /// </summary>
        bool Status { get; set; }
    }
}
