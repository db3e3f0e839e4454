namespace Rennetix.Services
{
    /// <summary>
    /// Load number parameter
    /// </summary>
    public interface ILoadNumberParam
    {
        /// <summary>
        /// Read-only and not an IValue, unlike ILoadNumber.
        /// </summary>
        int LoadNumber { get; }
    }
}
