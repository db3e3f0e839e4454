/*
 * Read-only message that reports one observation about an event source: which source and reason,
 * when it happened, how severe it is, and whether the condition is starting or has ended.
 * EventStorageActor matches it to a stored event by IdSource and Reason. It opens a new occurrence
 * when InProgress is true and closes the last occurrence otherwise. The first message for a pair
 * creates the stored event from these fields.
 */
using System;
using System.Collections.Generic;
using Ixvetia.EnergyServer.Infrastructure;

namespace Ixvetia.EnergyServer.Alarm
{
    /// <summary>
    /// Représente un enrigistrement sur une opération de lecture de l'état d'un device
    /// </summary>
    class EventRecordMessage
    {
        public EventRecordMessage(bool inProgress, 
            string id, 
            DateTime timestamp, 
            string idSource, 
            EventSource source, 
            EventReason reason,
            EventGravity gravity,
            bool isNew,
            Dictionary<string, string> details)
        {
            // Every property is set only here; the private setters leave no other way to change
            // them.
            this.InProgress = inProgress;

            this.Id = id;
            this.Timestamp = timestamp;
            this.IdSource = idSource;
            this.Source = source;
            this.Reason = reason;
            this.Gravity = gravity;

            this.IsNew = isNew;
            // The dictionary is kept by reference, so an EventsDefault built from this message
            // shares the same Details instance.
            this.Details = details;
        }

        public bool InProgress { get; private set; }
        public string Id { get; private set; }
        public string IdSource { get; private set; }
        public DateTime Timestamp { get; private set; }
        public EventSource Source { get; private set; }
        public EventReason Reason { get; private set; }
        public EventGravity Gravity { get; private set; }
        public bool IsNew { get; private set; }
        public Dictionary<string, string> Details { get; private set; }

        public override string ToString()
        {
            // Leaves out IsNew and Details; the storage actor logs this text at debug level.
            return string.Format("Id={0}::IdSource={1}::InProgress={2}::Reason={3}::Gravity={4}::Source={5}::Timestamp={6}", Id, IdSource, InProgress, Reason, Gravity, Source, Timestamp);
        }
    }
}
