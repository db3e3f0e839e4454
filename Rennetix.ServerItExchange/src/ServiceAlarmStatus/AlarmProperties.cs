namespace Rennetix.ServerItExchange.ServiceAlarmStatus
{
    /// <summary>
    /// Contain the properties returned by IALMAlarmStatusFrame
    /// </summary>
    internal enum AlarmProperties
    {
        /// <summary>
        /// The order follows the order of the properties returned by the status frame.
        /// </summary>
        AlarmAckId,
        AlarmStatus,
        AlarmType,
        AlarmCause,
        AlarmCriticality,
        AlarmStartDate,
        AlarmDuration,
        AlarmVarServiceId,
        AlarmVarIndex
    }
}
