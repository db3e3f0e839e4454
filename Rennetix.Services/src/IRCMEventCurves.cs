using System.Collections.Generic;

namespace Rennetix.Services
{
    /// <summary>
    /// Curves of an RCM event
    /// </summary>
    public interface IRCMEventCurves
    {
        /// <summary>
        /// There is only a getter, but the list contents remain mutable.
        /// </summary>
        List<CCurve> Curves { get; }
    }
}
