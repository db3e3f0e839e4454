using System.Collections.Generic;
using Rennetix.Validation;
using Rennetix.System.Silverlight;

namespace Rennetix.Services.Events
{
    #region ILastEvents
    /// <summary>
    /// Last events
    /// </summary>    
    [AttrIsLeaf]
    public interface ILastEvents : IValue
    {
        /// <summary>
        /// Read-only, so the list is supplied by the implementation.
        /// </summary>
        List<CBaseEvent> Events { get; }
    }
    #endregion
}
