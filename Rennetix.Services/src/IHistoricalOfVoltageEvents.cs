using System.Collections.Generic;

namespace Rennetix.Services
{
    /// <summary>
    /// History of voltage events
    /// </summary>
    public interface IHistoricalOfVoltageEvents : IValue
    {
        /// <summary>
        /// There is only a getter, but the list contents remain mutable.
        /// </summary>
        List<CHistoricalOfVoltageEvents> HistoricalOfVoltageEvents { get; }
    }
}
