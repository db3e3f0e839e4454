/*
 * Describes one scheduled data point of a device (name, kind, interval, scale, last timestamp),
 * adding to the inherited device and data point ids.
 */
using System.Runtime.Serialization;

namespace Ixvetia.RemoteReading.MQTT.Message
{
    [DataContract]
    public class PayloadScheduleDataPoint : PayloadScheduleDataPointId
    {
        /// <summary>
        /// Chains through the id constructor with a null device id.
        /// </summary>
        public PayloadScheduleDataPoint() : this(null) { }
        public PayloadScheduleDataPoint(string deviceID) : base(deviceID) { }

        /// <summary>
        /// Index is dropped from the output when null, whereas a null LastTimestamp is still
        /// written.
        /// </summary>
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public int? Index { get; set; }

        [DataMember]
        public string DataPointName { get; set; }


        [DataMember]
        public DataPointType DataPointType { get; set; }

        [DataMember]
        public int Interval { get; set; }

        [DataMember]
        public double Scale { get; set; }

        [DataMember]
        public long? LastTimestamp { get; set; }

        [DataMember]
        public bool CustomDataPoint { get; set; }
    }
}
