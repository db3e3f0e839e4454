/*
 * Value contract that exposes events only through a getter, though callers can still change the
 * list's contents.
 */
using System.Collections.Generic;

namespace Rennetix.Services.Events
{
    #region ILastEvents
    /// <summary>
    /// Last events
    /// </summary>    
    [AttrIsLeaf]
    public interface ILastEvents : IValue
    {
        List<CBaseEvent> Events { get; }
    }
    #endregion
}
