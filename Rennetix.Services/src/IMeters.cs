using System.Collections.Generic;

namespace Rennetix.Services
{
    /// <summary>
    /// List of meters
    /// </summary>
    public interface IMeters : IValue
    {
        /// <summary>
        /// There is only a getter, but the list's contents remain mutable.
        /// </summary>
        List<CMeter> Meters { get; }
    }
}
