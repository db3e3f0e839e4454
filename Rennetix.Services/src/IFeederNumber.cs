namespace Rennetix.Services
{
    /// <summary>
    /// Number of feeders
    /// </summary>
    public interface IFeederNumber : IValue
    {
        /// <summary>
        /// Settable; the type does not exclude zero or negative numbers.
        /// </summary>
        int FeederNumber { get; set; }
    }
}
