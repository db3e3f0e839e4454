/*
 * Describes a time slot, a start and an end time of day, applied to a list of days. It supports
 * two serializers. The data contract serializer uses the TimeSpan properties directly. The XML
 * serializer skips them and reads and writes two string properties that convert to and from XML
 * duration text.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;

namespace Ixvetia.FenvovioStudio.Models
{
    [DataContract]
    public class SlotsSchedule 
    {
       #region Constructor
        public SlotsSchedule()
        {
            this.Days = new List<Day>();
            // Both times start at zero, so a new slot spans no time until set.
            this.StartTime = new TimeSpan(0, 0, 0);
            this.EndTime = new TimeSpan(0, 0, 0);
        }

        // Copy Constructor 
        public SlotsSchedule(SlotsSchedule model)
        {
            // Shallow: the Day objects in the new list are shared with the source.
            Days = new List<Day>(model.Days);
            StartTime = model.StartTime;
            EndTime = model.EndTime;
        }

        #endregion

        #region Properties

        [DataMember]
        public List<Day> Days { get; set; }
        private TimeSpan _startTime;
       
        [DataMember]
        [XmlIgnore]
        public TimeSpan StartTime
        {
            get
            { 
                return _startTime; 
            }
            set
            {
                if (_startTime != value)
                {
                    _startTime = value;
                }
            }
        }
       
        [XmlElement("StartTime")]
        public string XmlStartTime
        {
            get
            {
                // XmlConvert writes the xs:duration form: 8 hours 30 minutes becomes "PT8H30M",
                // and the default zero becomes "PT0S".
                return System.Xml.XmlConvert.ToString(this.StartTime);
            }

            set
            {
                // Parses xs:duration text back to a TimeSpan; text that is not a valid duration
                // makes XmlConvert throw a FormatException.
                this.StartTime = System.Xml.XmlConvert.ToTimeSpan(value);
            }
        }

        private TimeSpan _endTime;
        [XmlIgnore]
        [DataMember]
        public TimeSpan EndTime
        {
            get
            { 
                return _endTime; 
            }
            set
            {
                if (_endTime != value)
                {
                    _endTime = value;
                }
            }
        }
       
        /// <summary>
        /// The XML element is named EndTime whatever the property is called, so the written XML is
        /// the same as for StartTime's pair.
        /// </summary>
        [XmlElement("EndTime")]
        public string XmlEndTimee
        {
            get
            {
                return System.Xml.XmlConvert.ToString(this.EndTime);
            }

            set
            {
                this.EndTime = System.Xml.XmlConvert.ToTimeSpan(value);
            }
        }
        #endregion
    }
}
