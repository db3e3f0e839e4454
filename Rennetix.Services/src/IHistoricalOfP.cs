using System;
using System.Collections.Generic;

namespace Rennetix.Services
{
    /// <summary>
    /// History of active power
    /// </summary>
    public interface IHistoricalOfP : IValue
    {
        /// <summary>
        /// With DateTime keys there is one power value per timestamp; Add with an existing
        /// timestamp throws ArgumentException.
        /// </summary>
        Dictionary<DateTime, CP> HistoricalOfP { get; }
    }
}
