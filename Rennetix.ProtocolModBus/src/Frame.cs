/*
 * Holds one frame definition read from configuration: a name that keys it, a linked service name,
 * a description, a start address, a length, a status check and occurrence settings.
 */
using System;
using System.Runtime.Serialization;

namespace Rennetix.ProtocolModBus
{
    [DataContract]
    public class Frame
    {
        [DataMember]
        public String Name { get; set; }
        [DataMember]
        public String ServiceName { get; set; }
        [DataMember]
        public String Description { get; set; }
        [DataMember]
        public ushort StartAddr { get; set; }
        [DataMember]
        public ushort Length { get; set; }
        [DataMember]
        public CheckStatus CheckStatus { get; set; }
        [DataMember]
        public Occurency Occurency { get; set; }
    }
}
