namespace Rennetix.Services
{
    /// <summary>
    /// Availability of a multi-fluid input
    /// </summary>
    public interface IMultiFluidAvailable : IValue
    {
        /// <summary>
        /// The multi-fluid number is read-only; only availability can be changed.
        /// </summary>
        int MultiFluidNumber { get; }

        bool IsAvailable { get; set; }
    }
}
