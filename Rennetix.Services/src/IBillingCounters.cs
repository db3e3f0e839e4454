/*
 * Exposes billing counters as a get-only CBillingCounter list property, with the type marked
 * AttrIsLeaf.
 */
using System.Collections.Generic;
using Ixvetia.Validation.Attributes;

namespace Rennetix.Services
{
    /// <summary>
    /// Billing counters
    /// </summary>
    [AttrIsLeaf]
    public interface IBillingCounters : IValue
    {
        List<CBillingCounter> BillingCounters { get; }
    }
}
