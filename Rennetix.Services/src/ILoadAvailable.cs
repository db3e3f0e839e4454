namespace Rennetix.Services
{
    /// <summary>
    /// Availability of a load
    /// </summary>
    public interface ILoadAvailable : IValue
    {
        /// <summary>
        /// The load number is read-only; only availability can be changed.
        /// </summary>
        int LoadNumber { get; }

        bool IsAvailable { get; set; }
    }
}
