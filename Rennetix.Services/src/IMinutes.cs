namespace Rennetix.Services
{
    /// <summary>
    /// Duration in minutes
    /// </summary>
    public interface IMinutes : IValue
    {
        /// <summary>
        /// A double allows fractions: 1.5 minutes is 90 seconds.
        /// </summary>
        double Minutes { get; }
    }
}
