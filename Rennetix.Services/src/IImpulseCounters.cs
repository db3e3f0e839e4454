/*
 * Exposes impulse counters as a get-only CImpulseCounter list property, with the type marked
 * AttrIsLeaf.
 */
using System.Collections.Generic;
using Ixvetia.Validation.Attributes;

namespace Rennetix.Services
{
    /// <summary>
    /// Impulse counters
    /// </summary>
    [AttrIsLeaf]
    public interface IImpulseCounters : IValue
    {
        List<CImpulseCounter> ImpulseCounters { get; }
    }
}
