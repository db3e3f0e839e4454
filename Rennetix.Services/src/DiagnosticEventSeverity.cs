namespace Rennetix.Services
{
    /// <summary>
    /// Severity of a diagnostic event
    /// </summary>
    public enum DiagnosticEventSeverity
    {
        /// <summary>
        /// No severity
        /// </summary>
        None,

        /// <summary>
        /// Information
        /// </summary>
        Information,

        /// <summary>
        /// Warning
        /// </summary>
        Warning,

        /// <summary>
        /// Default
        /// </summary>
        Default
    }
}
