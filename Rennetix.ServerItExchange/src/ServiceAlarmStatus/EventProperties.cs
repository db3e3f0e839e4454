namespace Rennetix.ServerItExchange.ServiceAlarmStatus
{
    /// <summary>
    /// Contain the events 
    /// </summary>
    internal enum EventProperties
    {
        /// <summary>
        /// The order follows the order of the event properties.
        /// </summary>
        Status,
        Type,
        EndDate,
        StartDate,
        DeviceLine
    }
}
