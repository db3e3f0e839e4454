/*
 * Describes, as a data contract, batches of event and alarm records: a payload holds a list of
 * EventPointValue items, each with timing, source, criticality, status and acknowledgement fields
 * plus name/value/unit details. Detail values are stored as invariant-culture text, and the status
 * enums map several names onto shared values.
 */
using Rennetix.Services;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;

namespace Ixvetia.Scheduler.MQTT.Message
{
    [DataContract]
    public class EventPointDetail
    {
        public EventPointDetail(string name, object value, string unit = null)
        {
            #region - - - - - - - - - - Initializing Member Variables - - - - - - - - - -
            Name = name;
            // The invariant culture makes 1.5 become "1.5" rather than "1,5" under a comma-decimal
            // locale; a null value gives an empty string.
            Value = Convert.ToString(value, CultureInfo.InvariantCulture);
            // An empty unit becomes null so the optional Unit member is omitted from output.
            Unit = string.IsNullOrEmpty(unit) ? null : unit;
            #endregion - - - - - - - - - - Initializing Member Variables - - - - - - - - - -
        }

        [DataMember]
        public string Name { get; set; }

        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string Value { get; set; }

        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string Unit { get; set; }
    }

    public class EventPointValue
    {
        public EventPointValue() { Details = new List<EventPointDetail>(); }

        /// <summary>
        /// Chains to the parameterless constructor so Details is an empty list before IsAlarm is
        /// set.
        /// </summary>
        public EventPointValue(bool isAlarm) : this() { IsAlarm = isAlarm; }

        public string EventPointId { get; set; }

        public string Source { get; set; }

        public string SourceId { get; set; }

        public long? StartAt { get; set; }

        public long? EndAt { get; set; }

        public bool IsAlarm { get; set; }

        public string Name { get; set; }

        public B30Criticality? Criticality { get; set; }

        public string Cause { get; set; }

        public string SubCause { get; set; }

        public EventPointStatus Status { get; set; }

        public AlarmPointAckStatus? AckStatus { get; set; }

        public string AckId { get; set; }

        public List<EventPointDetail> Details { get; set; }
    }

    [DataContract]
    public class EventPointValuePayload
    {
        #region --------------------------------------------------Constructors

        public EventPointValuePayload() { EventPoints = new List<EventPointValue>(); }

        /// <summary>
        /// Keeps the given list itself, not a copy, so later changes to the caller's list show in
        /// EventPoints; a null argument leaves EventPoints null.
        /// </summary>
        public EventPointValuePayload(List<EventPointValue> eventsToPublish) { EventPoints = eventsToPublish; }

        #endregion --------------------------------------------------Constructors

        [DataMember]
        public List<EventPointValue> EventPoints { get; set; }
    }

    public enum EventPointStatus
    {
        Inactive,
        Active,
        /// <summary>
        /// In_Progress, Closed, Alarm_Off and Event_Off are aliases, so the enum has only two
        /// distinct values: Inactive 0 and Active 1.
        /// </summary>
        In_Progress = Active,
        Closed = Inactive,
        Alarm_Off = Closed,
        Event_Off = Closed,
    }

    public enum AlarmPointAckStatus
    {
        AckInactive,
        ExternalAckPending,
        OperatorAckPostponed,
        OperatorAckPending,
        ToAcquit,
        AcquittedAlarm,
        AlteredAcquittedAlarm,
        GoneAndAlteredAlarm,
        /// <summary>
        /// Acked shares AcquittedAlarm's value 5.
        /// </summary>
        Acked = AcquittedAlarm,
    }
}
