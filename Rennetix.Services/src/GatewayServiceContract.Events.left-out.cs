/*
 * Wraps EN50160 status and log records and RCM event records as CValue-derived data contract
 * objects. The EN50160 wrappers turn their wrapped item into text through Value and
 * ToFormattedString and report an empty default unit. The single-item wrappers take one object,
 * either in the constructor or through a setter, and pass formatting on to it. CRCMEvents exposes
 * its inherited History entries as CRCMEvent objects by unwrapping each CHistoValue's CoreValue,
 * and OrderedEvents sorts that list by Date. Only DataMember properties are serialized, so Value
 * and DefaultUnit are worked out from the wrapped data each time they are read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Rennetix.Services.Quality;

namespace Rennetix.Services
{
    [DataContract]
    public class CEN50160EventLogData : CValue, IEN50160EventLogData
    {
        #region private members

        /// <summary>
        /// The parameterless constructor leaves this at its default. Set it, through the second
        /// constructor or through EventLogData, before reading Value or ToFormattedString, because
        /// both call into it.
        /// </summary>
        private EN50160EventLogData m_eventLogData;

        #endregion

        #region constructors

        public CEN50160EventLogData() : base()
        {
        }


        /// <summary>
        /// Does not name base(), but CValue's parameterless constructor still runs implicitly
        /// before the record is stored.
        /// </summary>
        public CEN50160EventLogData(EN50160EventLogData eventLogData)
        {
            m_eventLogData = eventLogData;
        }
        #endregion

        #region properties

        [DataMember]
        public EN50160EventLogData EventLogData
        {
            get { return m_eventLogData; }
            set { m_eventLogData = value; }
        }
        public override string Value
        {
            get { return m_eventLogData.ToString(); }
        }
        public override string DefaultUnit
        {
            get { return string.Empty; }
        }
        #endregion

        #region override methodes
        /// <summary>
        /// Passes format and provider on unchanged, so the accepted format strings are those of
        /// EN50160EventLogData.
        /// </summary>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return m_eventLogData.ToString(format, provider);
        }
        #endregion
    }
    [DataContract]
    public class CEN50160EventsStatus : CValue, IEN50160EventsStatus
    {
        #region private members

        /// <summary>
        /// Typed by the interface, so any IEN50160EventStatus implementation can be added.
        /// </summary>
        private List<IEN50160EventStatus> m_eventsStatus;

        #endregion
        #region constructors
        public CEN50160EventsStatus() : base()
        {
            // Created empty so that callers can Add without a null check. DataContractSerializer
            // skips constructors, so after deserialization the list is whatever the
            // EN50160EventsStatus member carried.
            m_eventsStatus = new List<IEN50160EventStatus>();
        }
        #endregion

        #region properties

        public override string Value
        {
            get { return m_eventsStatus.ToString(); }
        }

        public override string DefaultUnit
        {
            get { return string.Empty; }
        }

        #endregion
        #region override methodes

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            // Ignores format and provider and returns Value, which comes from the list object's
            // own ToString rather than from its items.
            return Value;
        }
        #endregion

        [DataMember]
        public List<IEN50160EventStatus> EN50160EventsStatus
        {
            get { return m_eventsStatus; }
            set { m_eventsStatus = value; }
        }
    }
    [DataContract]
    public class CEN50160EventStatus : CValue, IEN50160EventStatus
    {
        #region private members

        private EN50160EventStatus m_eventStatus;

        #endregion

        #region constructors

        public CEN50160EventStatus() : base()
        {
        }


        public CEN50160EventStatus(EN50160EventStatus eventStatus)
        {
            m_eventStatus = eventStatus;
        }
        #endregion

        #region properties

        [DataMember]
        public EN50160EventStatus EventStatus
        {
            get { return m_eventStatus; }
            set { m_eventStatus = value; }
        }
        public override string Value
        {
            get { return m_eventStatus.ToString(); }
        }
        public override string DefaultUnit
        {
            get { return string.Empty; }
        }
        #endregion

        #region override methodes
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return m_eventStatus.ToString(format, provider);
        }
        #endregion
    }
    [DataContract]
    public class CEN50160InrushStatus : CValue, IEN50160InrushStatus
    {
        #region private members
        private EN50160InrushStatus m_inrushStatus;
        #endregion

        #region constructors
        public CEN50160InrushStatus() : base()
        {
        }
        public CEN50160InrushStatus(EN50160InrushStatus inrushStatus)
        {
            m_inrushStatus = inrushStatus;
        }
        #endregion

        #region properties
        [DataMember]
        public EN50160InrushStatus EN50160InrushStatus 
        {
            get { return m_inrushStatus; }
            set { m_inrushStatus = value; }
        }
        public override string Value
        {
            get { return m_inrushStatus.ToString(); }
        }
        public override string DefaultUnit
        {
            get { return string.Empty; }
        }
        #endregion

        #region override methodes
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return m_inrushStatus.ToString(format, provider);
        }
        #endregion
    }
    /// <summary>
    /// CRCMEvent class 
    /// </summary>
    [DataContract]
    public class CRCMEvent : CEventValue, IRCMEvent
    {
        #region public properties

        [DataMember]
        public CRCMEvents.EVENT_TYPE EventType { get; set; }

        [DataMember]
        public CRCMEvents.EVENT_SEVERITY Severity { get; set; }

        [DataMember]
        public CRCMEvents.EVENT_STATUS Status { get; set; }

        [DataMember]
        public CRCMEvents.EVENT_CAUSE Cause { get; set; }

        [DataMember]
        public Int32 ValueLow { get; set; }

        [DataMember]
        public Int32 ValueHigh { get; set; }
        #endregion

        #region constructors
        public CRCMEvent()
        {
        }
        #endregion

        /// <summary>
        /// Returns the same fixed text for every event; the details are in the typed properties,
        /// not in Value.
        /// </summary>
        public override string Value
        {
            get { return "RCM Event"; }
        }
        
        public override string DefaultUnit
        {
            get { return string.Empty; }
        }
    }
    /// <summary>
    /// CRCMEventTest class 
    /// </summary>
    [DataContract]
    public class CRCMEventTest : CRCMEvent
    {
        #region constructors
        /// <summary>
        /// Adds no members, so it serializes the same data members as CRCMEvent under its own
        /// contract name.
        /// </summary>
        public CRCMEventTest()
        {

        }
        #endregion
    }
    /// <summary>
    /// CRCMEvents class 
    /// </summary>
    [DataContract]
    public class CRCMEvents : CHistory, Rennetix.Services.Security.IRCMEvents
    {
        #region public enums
        /// <summary>
        /// No explicit values, so State is 0, Edge 1 and System 2, and default(EVENT_TYPE) is
        /// State.
        /// </summary>
        public enum EVENT_TYPE
        {
            State,
            Edge,
            System,
        }
        public enum EVENT_SEVERITY
        {
            None,
            Information,
            Warning,
            Default,
        }
        /// <summary>
        /// Values follow declaration order, from NonActive 0 to FinishedAndChecked 4, so
        /// default(EVENT_STATUS) is NonActive.
        /// </summary>
        public enum EVENT_STATUS
        {
            NonActive,
            Active,
            Finished,
            NewAndChecked,
            FinishedAndChecked,
        }
        public enum EVENT_CAUSE
        {
            Unknown,
            Idn,
            Ipe,
        }
        #endregion

        public CRCMEvents()
        {

        }

        /// <summary>
        /// Builds a new list on every read, and a null History gives an empty list. Each entry is
        /// cast to CHistoValue and its CoreValue is taken as CRCMEvent, so a core value of any
        /// other type becomes a null element.
        /// </summary>
        public List<CRCMEvent> Events
        {
            get
            {
                if (this.History != null)
                {
                    return this.History.Select(h => ((h as CHistoValue).CoreValue) as CRCMEvent).ToList();
                }
                else
                {
                    return new List<CRCMEvent>();
                }
            }
        }

        public List<CRCMEvent> OrderedEvents
        {
            get
            {
                // Reads Events up to three times, and each read builds a fresh list. An empty
                // history returns a new empty list without sorting.
                if (this.Events != null && this.Events.Any())
                {
                    // OrderBy is stable, so events with equal Date keep their History order, with
                    // the earliest date first.
                    return this.Events.OrderBy(e => e.Date).ToList();
                }
                else
                {
                    return new List<CRCMEvent>();
                }
            }
        }
    }
}
