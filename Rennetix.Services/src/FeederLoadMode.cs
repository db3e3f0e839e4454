namespace Rennetix.Services
{
    /// <summary>
    /// Describes the mode used for the feeder
    /// </summary>
    public enum FeederLoadMode : int
    {
        /// <summary>
        /// Feeder
        /// </summary>
        Feeder = 0,

        /// <summary>
        /// Load
        /// </summary>
        Load = 1,
        FEEDER,
        LOAD,
        ModeISOM,
        Source,
    }
}
