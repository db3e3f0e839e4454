using System.Collections.Generic;

namespace Rennetix.Services.Events
{
    /// <summary>
    /// Data service containing a list of evets
    /// </summary>
    [AttrIsLeaf]
    public interface ILastEvents : IValue
    {
        /// <summary>
        /// List of events
        /// </summary>
        List<CBaseEvent> Events { get; }
    }
}
