using System.Collections.Generic;
using System.Runtime.Serialization;
using Ixvetia.RemoteReading.MQTT.Message;

namespace Ixvetia.RemoteReading.ServiceMQTT.Model
{
    /// <summary>
    /// Data point values of a device: read from it, or to write to it.
    /// </summary>
    [DataContract]
    public class PayloadDataPointsValue : Payload
    {
        public PayloadDataPointsValue()
        {
        }

        public PayloadDataPointsValue(string deviceId)
            : base(deviceId)
        {
        }

        [DataMember]
        public List<BaseDataPointValue> DataPoints { get; set; }
    }
}
