using System.Collections.Generic;

namespace Rennetix.Services
{
    /// <summary>
    /// List of analog outputs
    /// </summary>
    public interface IAnalogicOutputs : IValue
    {
        /// <summary>
        /// The list is settable, so callers may replace it, including with null.
        /// </summary>
        List<IAnalogicOutput> OutputMeters { get; set; }
    }
}
