/*
 * Holds a settable list of CValue entries for temporal indexes.
 */
using System.Collections.Generic;

namespace Rennetix.Services
{
    /// <summary>
    /// Temporal indexes
    /// </summary>
    public interface ITemporalIndexs : IValue
    {
        List<CValue> Indexs { get; set; }
    }
}
