namespace Rennetix.Services
{
    /// <summary>
    /// Input test impulse number
    /// </summary>
    public interface ITestInputNumber : ITest, IInput
    {
        /// <summary>
        /// A float holds whole impulse counts exactly only up to 16,777,216.
        /// </summary>
        float Imp { get; }
    }
}
