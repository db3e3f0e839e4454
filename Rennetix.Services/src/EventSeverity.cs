namespace Rennetix.Services
{
    /// <summary>
    /// Severity of events
    /// </summary>
    public enum EventSeverity: int
    {
        /// <summary>
        /// No severity
        /// </summary>
        None = 0,

        /// <summary>
        /// Information
        /// </summary>
        Information = 1,

        /// <summary>
        /// Warning
        /// </summary>
        Warning = 2,

        /// <summary>
        /// Default
        /// </summary>
        Default = 3

    }
}
