/*
 * Payload that names one data point of a device by id; ToString appends that id to the base text.
 */
using System.Runtime.Serialization;

namespace Ixvetia.RemoteReading.MQTT.Message
{
    [DataContract]
    public class PayloadScheduleDataPointId : Payload
    {
        public PayloadScheduleDataPointId() : this(null) { }
        public PayloadScheduleDataPointId(string deviceID) : base(deviceID) { }

        [DataMember]
        public string DataPointId { get; set; }

        public override string ToString()
        {
            // Gives e.g. "Type=PayloadScheduleDataPoint::DeviceId=m1::DataPointId=d7", since the
            // base text uses the runtime type name.
            return string.Format("{0}::DataPointId={1}", base.ToString(), DataPointId);
        }
    }
}
