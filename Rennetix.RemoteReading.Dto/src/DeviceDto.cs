/*
 * Data contract describing one field device: its name, ID and type, the protocol family,
 * protocol-specific settings, the network or serial endpoint, and a disconnected flag. Protocol
 * and EndPoint are typed by abstract bases, so the concrete subclass decides which settings
 * travel.
 */
using System.Runtime.Serialization;

namespace Rennetix.RemoteReading.Dto
{
    [DataContract]
    public class DeviceDto
    {
        [DataMember]
        public string Name
        {
            get;
            set;
        }

        [DataMember]
        public string ID
        {
            get;
            set;
        }

        [DataMember]
        public string Type
        {
            get;
            set;
        }

        [DataMember]
        public DeviceProtocolType ProtocolType
        {
            get;
            set;
        }

        [DataMember]
        public ProtocolDto Protocol
        {
            get;
            set;
        }

        [DataMember]
        public EndPointDto EndPoint
        {
            get;
            set;
        }

        [DataMember]
        public bool Disconnected
        {
            get;
            set;
        }

        public override string ToString()
        {
            return string.Format(@"Name={0}::ID={1}::Type={2}::ProtocolType={3}::Protocol=[{4}]::EndPoint=[{5}]::Disconnected={6}",
                Name,
                ID,
                Type,
                ProtocolType,
                Protocol,
                EndPoint,
                Disconnected
                );
        }
    }
}
