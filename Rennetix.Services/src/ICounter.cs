namespace Rennetix.Services
{
    /// <summary>
    /// Counter value
    /// </summary>
    public interface ICounter : IValue
    {
        /// <summary>
        /// Signed 32-bit; the type allows negative counter values.
        /// </summary>
        int CounterValue { get; set; }
    }
}
