using System.Collections.Generic;

namespace Rennetix.Services
{
    /// <summary>
    /// Curves of an EN50160 event
    /// </summary>
    public interface IEN50160EventCurves
    {
        /// <summary>
        /// There is only a getter, but callers can still change the list's contents.
        /// </summary>
        List<CCurve> Curves { get; }
    }
}
