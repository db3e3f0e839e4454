/*
 * Carries a device's identity, site address, group and protocol choice through a DataContract
 * serializer. Protocol and EndPoint are typed by their base classes, so a subclass instance
 * supplies the detail, such as a Modbus slave address or a serial port.
 */
using System.Runtime.Serialization;

namespace Ixvetia.RemoteReading.Dto
{
    [DataContract]
    public class DeviceDto : BaseDto
    {
        public DeviceDto()
        {
        }

        [DataMember]
        public string SiteIPAddress { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string ID { get; set; }
        [DataMember]
        public string Type { get; set; }
        [DataMember]
        public string GroupName { get; set; }
        [DataMember]
        public DeviceProtocolType ProtocolType { get; set; }
        [DataMember]
        public ProtocolDto Protocol { get; set; }
        [DataMember]
        public EndPointDto EndPoint { get; set; }
        [DataMember]
        public bool Disconnected { get; set; }

        public override string ToString()
        {
            // Protocol and EndPoint print through their own ToString inside brackets, and a null
            // one leaves empty brackets. SiteIPAddress and GroupName are not part of this text.
            return string.Format("Name={0}::ID={1}::Type={2}::ProtocolType={3}::Protocol=[{4}]::EndPoint=[{5}]::Disconnected={6}", this.Name, this.ID, this.Type, this.ProtocolType, this.Protocol, this.EndPoint, this.Disconnected);
        }
    }
}
