namespace Rennetix.Services
{
    /// <summary>
    /// Availability of a feeder
    /// </summary>
    public interface IFeederAvailable : IValue
    {
        /// <summary>
        /// The feeder number is read-only; only availability can be changed.
        /// </summary>
        int FeederNumber { get; }

        bool IsAvailable { get; set; }
    }
}
