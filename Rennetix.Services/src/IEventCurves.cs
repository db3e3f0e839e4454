using System.Collections.Generic;

namespace Rennetix.Services
{
    /// <summary>
    /// Curves of an event
    /// </summary>
    public interface IEventCurves
    {
        /// <summary>
        /// There is only a getter, but callers can still add or remove curves.
        /// </summary>
        List<CCurve> Curves { get; }
    }
}
