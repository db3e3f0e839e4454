/*
 * Describes a network endpoint as an address and a port, serialized as an EndPointDto subtype.
 */
using System;
using System.Runtime.Serialization;

namespace Ixvetia.RemoteReading.Dto
{
    [DataContract]
    public class EndPointIPDto : EndPointDto
    {
        public EndPointIPDto()
        {
        }

        [DataMember]
        public string Address { get; set; }
        [DataMember]
        public int Port { get; set; }

        public override string ToString()
        {
            return String.Format("Address={0}::Port={1}", this.Address, this.Port);
        }
    }
}
