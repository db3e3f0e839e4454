using System.Collections.Generic;

namespace Rennetix.Services
{
    /// <summary>
    /// List of periodic meters
    /// </summary>
    public interface IPeriodicMeters : IValue
    {
        /// <summary>
        /// There is only a getter, but callers can still add or remove meters.
        /// </summary>
        List<IPeriodicMeter> PeriodicMeters { get; }
    }
}
