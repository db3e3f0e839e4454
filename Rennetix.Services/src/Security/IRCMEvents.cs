using System.Collections.Generic;

namespace Rennetix.Services.Security
{
    /// <summary>
    /// Data service for RCMEvents
    /// </summary>
    [AttrIsLeaf]
    public interface IRCMEvents : IRCM
    {
        /// <summary>
        /// Events description of RCM.
        /// </summary>
        List<CRCMEvent> Events { get; }
    }
}
