namespace Rennetix.Services
{
    /// <summary>
    /// Total count of inputs
    /// </summary>
    public interface ITotalValueCount : IValue
    {
        /// <summary>
        /// Settable; the type does not exclude zero or negative totals.
        /// </summary>
        int TotalInputCount { get; set; }
    }
}
