using System.Collections.Generic;

namespace Rennetix.Services.Security
{
    #region IRCMEvents
    /// <summary>
    /// List of recorded events
    /// </summary>
    [AttrIsLeaf]
    public interface IRCMEvents : IRCM, IValue
    {
        /// <summary>
        /// Read-only list of recorded RCM events.
        /// </summary>
        List<CRCMEvent> Events { get; }
    }
    #endregion
}
