/*
 * Data contract types for a frame's repeat settings, a count and an offset, and a status-check
 * flag.
 */
using System.Runtime.Serialization;

namespace Rennetix.ProtocolModBus
{
    [DataContract]
    public class Occurency
    {
        [DataMember]
        public int Count { get; set; }
        [DataMember]
        public int Offset { get; set; }
    }

    [DataContract]
    public class CheckStatus
    {
        [DataMember]
        public bool Status { get; set; }
    }
}
