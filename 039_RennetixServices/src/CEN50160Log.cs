using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Globalization;
using System.Runtime.Serialization;
using Rennetix.Services.Metrology;

namespace Rennetix.Services
{
    /// <summary>
    /// One power-quality log entry. Value shows only the first element of LogValue.
    /// </summary>
    [DataContract]
    public class CEN50160Log : CValue
    {
        [DataMember]
        public bool Marked { get; set; }

        [DataMember]
        public CValue[] LogValue { get; set; }

        public override string Value
        {
            get
            {
                // Throws if LogValue is null or empty.
                return string.Format("EN50160 Measure : {0} IsMarked={1}", LogValue[0], Marked);
            }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }

        public override string DefaultUnit
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Compares element by element over this LogValue's length. The other log must be at least
        /// as long, or indexing throws. Elements of this log must not be null. GetHashCode is not
        /// overridden to match.
        /// </summary>
        public override bool Equals(object obj)
        {
            bool isEqual = false;

            CEN50160Log cEN50160LogObj = obj as CEN50160Log;

            if (cEN50160LogObj != null)
            {
                isEqual = true;

                // compare all values
                for (int i = 0; i < this.LogValue.Length; i++)
                {
                    isEqual &= this.LogValue[i].Equals(cEN50160LogObj.LogValue[i]);
                }

                // The Marked flag must match as well as the values.
                isEqual &= this.Marked == cEN50160LogObj.Marked;

            }

            return isEqual;
        }

    }

    /// <summary>
    /// Log entry that also carries a reference value to compare against.
    /// </summary>
    [DataContract]
    public class CEN50160LogRef : CEN50160Log
    {

        [DataMember]
        public CValue Reference { get; set; }

        public override string Value
        {
            get
            {
                return string.Format("EN50160 Measure : {0} IsMarked={1} (Ref= {2}", LogValue[0], Marked, Reference);
            }
        }

        public override string DefaultUnit
        {
            get
            {
                return string.Empty;
            }
        }

        public override bool Equals(object obj)
        {
            bool isEqual = false;

            // The base comparison covers the values and the flag, and Reference is then combined
            // with that result. If obj is not a CEN50160LogRef, the result comes from the base
            // comparison alone.
            isEqual = base.Equals(obj);

            CEN50160LogRef cEN50160LogObjRef = obj as CEN50160LogRef;
            if (cEN50160LogObjRef != null)
            {
                // Reference must not be null here.
                isEqual &= this.Reference.Equals(cEN50160LogObjRef.Reference);
            }

            return isEqual;
        }
    }

    /// <summary>
    /// Collection of EN50160 logs built on CHistory. Value is a fixed label.
    /// </summary>
    [DataContract]
    public class CEN50160Logs : CHistory, IEN50160Logs
    {
        public override string DefaultUnit
        {
            get
            {
                return string.Empty;
            }
        }

        public override string Value
        {
            get
            {
                return string.Format("EN50160 Logs");
            }
        }
    }
    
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
	/// List of Diganostic Events
	/// </summary>
    [DataContract]
	public class CDiagnosticEvents : CValue, Rennetix.Services.Quality.IDiagnosticEvents
	{
		public CDiagnosticEvents()
		{
            Events = new List<CDiagnosticEvent>();
		}

        /// <summary>
        /// Events list
        /// </summary>
		[DataMember]
		public List<CDiagnosticEvent> Events { get; set; }

        /// <summary>
        /// Is there any more data in device
        /// </summary>
		[DataMember]
        public bool IsMoreDataAvailable { get; set; }

		public override string Value
		{
			get
			{
				// Always empty. Events are not turned into text.
				string value = string.Empty;
				return value.ToString(CultureInfo.InvariantCulture);
			}
		}

		public override string DefaultUnit
		{
			get
			{
				return string.Empty;
			}
		}

		public override string ToFormattedString(string format, IFormatProvider provider)
		{
			return Value;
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
