using System.Collections.Generic;

namespace Rennetix.Services
{
    /// <summary>
    /// List of analog meters
    /// </summary>
    public interface IAnalogicMeters : IValue
    {
        List<IAnalogicMeter> Meters { get; set; }

        /// <summary>
        /// This limit is read-only, and the settable Meters list is not held to it here.
        /// </summary>
        int MaxMeters { get; }
    }
}
