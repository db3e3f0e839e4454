/*
 * Describes, as a serializable data contract, batches of data-point readings: a payload holds a
 * list of ScheduleDataPointValue entries, each with identity fields, a string value and its type,
 * and optional quality, unit, scale, timestamp and reason. The value constructors stamp each
 * reading with the Good quality code and a time from ToUnixTimestamp, and optional members holding
 * their default are left out of the output.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Ixvetia.Framework.Extension;

namespace Ixvetia.Scheduler.MQTT.Message
{
    [DataContract]
    public class DataPointValuePayload
    {
        #region --------------------------------------------------Constructors
        /// <summary>
        /// Starts with an empty list so items can be added right after construction without a null
        /// check.
        /// </summary>
        public DataPointValuePayload() { DataPoints = new List<ScheduleDataPointValue>(); }
        #endregion --------------------------------------------------Constructors

        [DataMember]
        public List<ScheduleDataPointValue> DataPoints { get; set; }
    }

    [DataContract]
    public class ScheduleDataPointValue
    {
        #region --------------------------------------------------Constructors
        public ScheduleDataPointValue() { }

        /// <summary>
        /// Sets the fields every reading needs: the id, the current UTC time through
        /// ToUnixTimestamp, and the Good quality code, stored as the int 192 (0xC0).
        /// </summary>
        public ScheduleDataPointValue(string serviceId)
        {
            DataPointId = serviceId;
            At = DateTime.UtcNow.ToUnixTimestamp();
            Quality = (int)OPC_QUALITY.Good;
        }

        /// <summary>
        /// Chains to the one-argument constructor first, so At is set there to now and then
        /// overwritten with the given time, while Quality stays Good.
        /// </summary>
        public ScheduleDataPointValue(string serviceId, DateTime at, string unit = null) : this(serviceId)
        {
            At = at.ToUnixTimestamp();
            // Turns an empty unit into null so that, with EmitDefaultValue off, no Unit member is
            // written; unit "" gives Unit null and nothing in the output.
            Unit = string.IsNullOrEmpty(unit) ? null : unit;
        }
        #endregion --------------------------------------------------Constructors

        [DataMember]
        public string DataPointId { get; set; }

        [DataMember]
        public string DeviceId { get; set; }

        [DataMember]
        public string DataPointName { get; set; }

        [DataMember]
        public int DataPointType { get; set; }

        [DataMember]
        public int Index { get; set; }

        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string Value { get; set; }

        /// <summary>
        /// Boolean is this enum's zero value, so with EmitDefaultValue off a Boolean ValueType is
        /// not written.
        /// </summary>
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public DataPointValueType ValueType { get; set; }

        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public int? Quality { get; set; }

        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string Unit { get; set; }
        
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public double? Scale { get; set; }

        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public long? At { get; set; }

        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string Reason { get; set; }
    }

    public enum DataPointValueType
    {
        Boolean,
        Number,
        String,
        Timestamp,
        /// <summary>
        /// Numeric is an alias sharing Number's value 1.
        /// </summary>
        Numeric = Number,
        Other,
    }

    public enum DataPointType
    {
        None,
        Measure,
        Index,
        State,
        Alarm,
        LoadCurve
    }

    /// https://msdn.microsoft.com/en-us/library/ms972453.aspx
    /// OPC_QUALITY_MASK 	= 0xc0,
    /// BAD_MASK	        = 0x0c,	-------------- Unexpected or unreliable data value
    /// UNCERTAIN_MASK	    = 0x40, -------------- Questionable data value
    /// GOOD_MASK	        = 0xc0, -------------- High confidence about the data value
    /// OTHER_MASK	        = 0x03	
    enum OPC_QUALITY
    {
        BadNonSpecific              = 0x00,     // 00000000 ----------- {ADVOSOL-292}
        BadConfigurationError       = 0x04,     // 00000100 ----------- {ADVOSOL-1062}
        BadCommunicationFailure     = 0x18,     // 00011000 ----------- {ADVOSOL-927}
        Good                        = 0xC0      // 11000000 ----------- {ADVOSOL-1273}
    }
}
