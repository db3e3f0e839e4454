namespace Rennetix.Services
{
    /// <summary>
    /// Type of the diagnostic event
    /// </summary>
    public enum DiagnosticEventType
    {
        /// <summary>
        /// State
        /// </summary>
        State,

        /// <summary>
        /// Edge
        /// </summary>
        Edge,

        /// <summary>
        /// System
        /// </summary>
        System
    }
}
