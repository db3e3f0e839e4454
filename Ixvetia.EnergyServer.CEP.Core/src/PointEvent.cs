using System;

namespace Ixvetia.EnergyServer.CEP.Core
{
    /// <summary>
    /// Represents an event that take place in one single point of the timeline.
    /// </summary>
    public class PointEvent<TPAYLOAD> : TypedEvent<TPAYLOAD>
    {
        /// <summary>
        /// Point events always use the CurrentTimeIncrement kind, and the timestamp is fixed once
        /// when the event is built.
        /// </summary>
        public PointEvent() : base(EventKind.CurrentTimeIncrement)
        {
            // Local clock time, not UTC.
            StartTime = DateTime.Now;
        }

        /// <summary>
        /// The StartTime marks the period to monitor.
        /// </summary>
        public DateTime StartTime { get; protected set; }
    }
}
