using System.Collections.Generic;
using System.Runtime.Serialization;
using Ixvetia.RemoteReading.MQTT.Message;

namespace Ixvetia.RemoteReading.ServiceMQTT.Model
{
    /// <summary>
    /// Names data points of a device (the device services' names) and, for indexed ones, the
    /// zero-based index.
    /// </summary>
    [DataContract]
    public class PayloadDataPointsIdentifier : Payload
    {
        public PayloadDataPointsIdentifier()
        {
        }

        public PayloadDataPointsIdentifier(string deviceId)
            : base(deviceId)
        {
        }

        [DataMember]
        public List<string> DataPoints { get; set; }

        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public int? Index { get; set; }
    }
}
