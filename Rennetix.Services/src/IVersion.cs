namespace Rennetix.Services
{
    /// <summary>
    /// Base interface for all other versioning interfaces
    /// </summary>
    public interface IVersion :  IValue
    {
        /// <summary>
        /// Version text kept apart from Value, so callers can read it without parsing the formatted
        /// string.
        /// </summary>
        string Version { get; }
    }
}
