namespace Rennetix.Services
{
    /// <summary>
    /// Total demand distortion in percent
    /// </summary>
    public interface ITDD : IValue
    {
        /// <summary>
        /// Read-only double; no percentage range is enforced here.
        /// </summary>
        double Percent { get; }
    }
}
