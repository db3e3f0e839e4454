/*
 * Exposes cut-off history as a get-only list of CDateTime entries, with the type marked
 * AttrIsLeaf.
 */
using System.Collections.Generic;
using Ixvetia.Validation.Attributes;

namespace Rennetix.Services
{
    /// <summary>
    /// History of cut-offs
    /// </summary>
    [AttrIsLeaf]
    public interface IHistoricalOfCutOff : IValue
    {
        List<CDateTime> HistoricalOfCutOff { get; }
    }
}
