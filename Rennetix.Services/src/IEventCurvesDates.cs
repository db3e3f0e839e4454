using System;
using System.Collections.Generic;

namespace Rennetix.Services
{
    /// <summary>
    /// Dates of the event curves
    /// </summary>
    public interface IEventCurvesDates
    {
        /// <summary>
        /// Entries are non-nullable DateTime values; an unset entry would be DateTime.MinValue.
        /// </summary>
        List<DateTime> CurvesDates { get; }
    }
}
