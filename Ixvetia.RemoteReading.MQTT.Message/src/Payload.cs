/*
 * Base message body carrying an optional device id, serialized as a data contract, with a ToString
 * that subclasses extend.
 */
using System.Runtime.Serialization;

namespace Ixvetia.RemoteReading.MQTT.Message
{
    [DataContract]
    public class Payload
    {
        public Payload() { }
        public Payload(string deviceID) { DeviceId = deviceID; }
        /// <summary>
        /// Null DeviceId is left out of the output, and input may omit it.
        /// </summary>
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string DeviceId { get; set; }

        public override string ToString()
        {
            // GetType gives the runtime subclass name, e.g.
            // "Type=PayloadScheduleDataPoint::DeviceId=m1".
            return string.Format("Type={0}::DeviceId={1}", this.GetType().Name, DeviceId);
        }
    }
}
