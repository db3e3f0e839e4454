/*
 * Data contract base holding only a device's identifier string.
 */
using System.Runtime.Serialization;

namespace Ixvetia.DataLogger.ServiceMQTT.Model
{
    [DataContract]
    public class DeviceIdentifier
    {
        [DataMember]
        public string DeviceId { get; set; }
    }
}
