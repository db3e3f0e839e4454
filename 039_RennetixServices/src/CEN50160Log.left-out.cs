using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Globalization;
using System.Runtime.Serialization;
using Rennetix.Services.Metrology;

namespace Rennetix.Services
{
	/// <summary>
	/// storing historical of cut off
	/// </summary>
	[DataContract]
	public class CHistoricalOfCutOffMgr : CValue, IHistoricalOfCutOff
	{
		#region Constructors

		public CHistoricalOfCutOffMgr()
		{
		}

		public CHistoricalOfCutOffMgr(List<CDateTime> historicalOfCutOffs)
		{
			this.m_HistoricalOfCutOffs = historicalOfCutOffs;
		}
		#endregion


		public override string DefaultUnit
		{
			get { return " "; }
		}

		public override string Value
		{
            // Throws when the list is null. Otherwise it prints the list type name.
            get { return m_HistoricalOfCutOffs.ToString(); }
		}

		public override string ToFormattedString(string format, IFormatProvider provider)
		{
			return this.Value;
		}


		private List<CDateTime> m_HistoricalOfCutOffs;

		/// <summary>
		///historical of past CutOff, stored by timedate
		/// </summary>
		[DataMember]
		public List<CDateTime> HistoricalOfCutOff
		{
			get { return this.m_HistoricalOfCutOffs; }	
			set { this.m_HistoricalOfCutOffs = value; }
		}
	}
    /// <summary>
    /// A single diagnostic event. It is not a CValue, so it appears only inside CDiagnosticEvents.
    /// </summary>
    [DataContract]
    public class CDiagnosticEvent : IDiagnosticEvent
    {
        private DiagnosticEventId m_eventId;
        /// <summary>
        /// Id of the event
        /// </summary>
        [DataMember]
		public DiagnosticEventId EventID
        {
            get { return m_eventId; }
            set { m_eventId = value; }
        }

        private DiagnosticEventType m_eventType;
        /// <summary>
        /// Event Type
        /// </summary>
		[DataMember]
		public DiagnosticEventType EventType
        {
            get { return m_eventType; }
            set { m_eventType = value; }
        }

        private DiagnosticEventSeverity m_eventSeverity;
        /// <summary>
        /// Severity of the event in alarm table
        /// </summary>
		[DataMember]
		public DiagnosticEventSeverity EventSeverity
        {
            get { return m_eventSeverity; }
            set { m_eventSeverity = value; }
        }

        private DiagnosticEventStatus m_eventStatus;
        /// <summary>
        /// Status of the event at this date
        /// </summary>
		[DataMember]
		public DiagnosticEventStatus EventStatus
        {
            get { return m_eventStatus; }
            set { m_eventStatus = value; }
        }

		/// <summary>
		/// m_DateTime is not serialized. HistoryDateTime carries the occurrence time instead.
		/// </summary>
		private DateTime m_DateTime;

		/// <summary>
		/// A zero duration marks an instantaneous event.
		/// </summary>
		private TimeSpan m_Duration; // 0 indicates instantaneous event
		private int m_Cause; // cause link to another event
		private int m_Value1; // Depend on event (detection threshold, V for dip/swell/transient,  1,2,3(max),1,2,3(min) for Inrush), )
		private int m_Value2; // Depend on event (peak  value, V for dip/swell/transient)


		/// <summary>
		/// Time of occurence
		/// Specify Nullable in order to make it optional on Serialization
		/// </summary>
        [DataMember]
		public DateTime? HistoryDateTime { get; set; }

		/// <summary>
		/// Duration of the event
		/// </summary>
        [DataMember]
		public TimeSpan Duration
        {
            get { return m_Duration; }
            set { m_Duration = value; }
        }

		/// <summary>
		/// Cause link to another event
		/// </summary>
        [DataMember]
		public int Cause
        {
            get { return m_Cause; }
            set { m_Cause = value; }
        }

        /// <summary>
        /// Depend on event (detection threshold, V for dip/swell/transient,  1,2,3(max),1,2,3(min) for Inrush)
        /// </summary>
        [DataMember]
		public int Value1
        {
            get { return m_Value1; }
            set { m_Value1 = value; }
        }

		/// <summary>
		/// Depend on event (peak value, V for dip/swell/transient)
		/// </summary>
        [DataMember]
		public int Value2
        {
            get { return m_Value2; }
            set { m_Value2 = value; }
        }
    }
}
