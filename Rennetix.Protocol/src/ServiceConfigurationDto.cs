/*
 * Serializable data contract naming a service by device, name and index; the Modbus subtype may be
 * deserialized in its place.
 */
using System.Runtime.Serialization;

namespace Rennetix.Protocol
{
    [DataContract]
    [KnownType(typeof(ServiceConfigurationModbusDto))]
    public class ServiceConfigurationDto
    {
        [DataMember]
        public string DeviceName { get; set; }
        [DataMember]
        public string ServiceName { get; set; }
        [DataMember]
        public int ServiceIndex { get; set; }
    }
}
