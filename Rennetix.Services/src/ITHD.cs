namespace Rennetix.Services
{
    /// <summary>
    /// Total harmonic distortion in percent
    /// </summary>
    public interface ITHD : IValue
    {
        /// <summary>
        /// Read-only double; no percentage range is enforced here.
        /// </summary>
        double Percent { get; }
    }
}
