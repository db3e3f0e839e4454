using System;

namespace Ixvetia.EnergyServer.CEP.Core
{
    /// <summary>
    /// Represents an event that mark a special condition in the timeline; this event is similar to a PointEvent
    /// but contains two time reference quantities, the StartTime and the EndTime.
    /// Usually the purpose of using EdgeEvent is to use two temporal reference quantities without using a TimerWindow.
    /// This is useful in the scenario in which the delta in seconds between the matched events is so short that the overhead associated
    /// with the creation and destructions of the Window is unsatisfiable.
    /// </summary>
    public class EdgeEvent<TPAYLOAD> : TypedEvent<TPAYLOAD>
    {
        /// <summary>
        /// Every edge event is created with the Insert kind; StartTime and EndTime keep
        /// default(DateTime) until the caller assigns them.
        /// </summary>
        public EdgeEvent() : base(EventKind.Insert)
        {

        }

        /// <summary>
        /// Specify the type of event to consider: it could be the start time(of the condicion) or the end.
        /// </summary>
        public EdgeType EdgeType { get; protected set; }

        /// <summary>
        /// Represents the starting time of the condition.
        /// </summary>
        public DateTime StartTime { get; set; }

        /// <summary>
        /// Represents the ending time of the condition.
        /// </summary>
        public DateTime EndTime { get; set; }
    }
}
