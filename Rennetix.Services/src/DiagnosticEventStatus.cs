namespace Rennetix.Services
{
    /// <summary>
    /// Status of a diagnostic event
    /// </summary>
    public enum DiagnosticEventStatus
    {
        /// <summary>
        /// Non active (not displayed)
        /// </summary>
        NonActive,

        /// <summary>
        /// Active (displayed until corrected)
        /// </summary>
        Active,

        /// <summary>
        /// Finished (but not corrected)
        /// </summary>
        Finished,

        /// <summary>
        /// No member has an explicit value, so NewChecked is 3 and FinishedChecked is 4; inserting
        /// a member renumbers every later one.
        /// </summary>
        NewChecked,

        /// <summary>
        /// Finished and corrected
        /// </summary>
        FinishedChecked
    }
}
