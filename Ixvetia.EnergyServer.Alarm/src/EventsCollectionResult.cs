/*
 * Reply sent to the sender of ReadAll or ReadInProgress, wrapping the given list in a read-only
 * view.
 */
using System.Collections.Generic;

namespace Ixvetia.EnergyServer.Alarm
{
    class EventsCollectionResult
    {
        public EventsCollectionResult(IList<EventsDefault> events)
        {
            this.Events = new System.Collections.ObjectModel.ReadOnlyCollection<EventsDefault>(events);
        }

        internal IReadOnlyCollection<EventsDefault> Events { get; private set; }
    }
}
