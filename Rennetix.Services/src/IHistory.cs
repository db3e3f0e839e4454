/*
 * Holds a settable list of IHistoryItem entries, each dated by a nullable HistoryDateTime.
 */
using System.Collections.Generic;

namespace Rennetix.Services
{
    /// <summary>
    /// History
    /// </summary>
    public interface IHistory : IValue
    {
        List<IHistoryItem> History { get; set; }
    }
}
