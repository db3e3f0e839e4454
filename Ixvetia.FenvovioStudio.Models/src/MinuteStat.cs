using System;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;

namespace Ixvetia.FenvovioStudio.Models {
    /// <summary>
    /// Define a module for statistic minute.
    /// </summary>
    [DataContract]
    public class MinuteStat : NotificationModel {
        /// <summary>
        /// Datawarehouse name
        /// </summary>
        [DataMember]
        public string DatawareHouseName { get; set; }

        /// <summary>
        /// Default data warehouse name.
        /// </summary>
        public readonly string DefaultDatawareHouseName = "DWH";

        /// <summary>
        /// Pool name
        /// </summary>
        [DataMember]
        public string Group { get; set; }

        /// <summary>
        /// The backing field starts at TimeSpan.Zero until a value is assigned or
        /// InitializeDefaultValues runs.
        /// </summary>
        TimeSpan _period;
        /// <summary>
        /// Period
        /// </summary>
        [XmlIgnore]
        [DataMember]
        public TimeSpan Period {
            get {
                return _period;
            }
            set {
                // Notification is raised only on a real change.
                if (_period != value) {
                    _period = value;
                    RaisePropertyChanged(() => Period);
                }
            }
        }
        /// <summary>
        /// Default Period in minute.
        /// </summary>
        public readonly TimeSpan DefaultPeriod = TimeSpan.FromMinutes(10);

        /// <summary>
        /// Serialization of <see cref="Period"/>
        /// </summary>
        [XmlElement("Period")]
        public string XmlPeriod {
            get {
                // XmlConvert writes an ISO 8601 duration, so the 10-minute default becomes
                // "PT10M". XmlSerializer uses this property because Period is marked XmlIgnore.
                return XmlConvert.ToString(Period);
            }
            set {
                // An invalid duration string throws FormatException, and a null value throws
                // ArgumentNullException.
                Period = XmlConvert.ToTimeSpan(value);
            }
        }

        AggregateType _aggregateType;
        /// <summary>
        /// Aggregate type
        /// </summary>
        [DataMember]
        public AggregateType AggregateType {
            get {
                return _aggregateType;
            }
            set {
                // Notification is raised only when the value differs.
                if (_aggregateType != value) {
                    _aggregateType = value;
                    RaisePropertyChanged(() => AggregateType);
                }
            }
        }
        /// <summary>
        /// Default <see cref="AggregateType"/>.
        /// </summary>
        public readonly AggregateType DefaultAggregateType = AggregateType.LastValue;

        /// <summary>
        /// Construct a new object <see cref="MinuteStat"/>.
        /// </summary>
        public MinuteStat() {
        }

        /// <summary>
        /// Construct a new object <see cref="MinuteStat"/>.
        /// </summary>
        /// <param name="model">model</param>
        public MinuteStat(MinuteStat model) {
            // DatawareHouseName and Group are strings, and Period and AggregateType are value
            // types, so the copy shares no mutable state with the model.
            DatawareHouseName = model.DatawareHouseName;
            Group = model.Group;
            Period = model.Period;
            AggregateType = model.AggregateType;
        }

        /// <summary>
        /// Initialize default values.
        /// </summary>
        public void InitializeDefaultValues() {
            // The parameterless constructor sets no defaults, so callers must call this method to
            // get "DWH", 10 minutes and LastValue. Group is left unchanged.
            DatawareHouseName = DefaultDatawareHouseName;
            Period = DefaultPeriod;
            AggregateType = DefaultAggregateType;
        }

        /// <summary>
        /// Copy the current object.
        /// </summary>
        /// <returns>A copy of current object.</returns>
        public object Copy() {
            // Copy returns object, so callers cast the result back to MinuteStat.
            return new MinuteStat(this);
        }
    }
}
