/*
 * Contract for one field device, keyed by the inherited DeviceId, with its name, type, protocol
 * kind and settings, network endpoint, network id and a disconnection flag.
 */
using Ixvetia.EnergyServer.Model;
using System.Runtime.Serialization;

namespace Ixvetia.DataLogger.ServiceMQTT.Model
{
    [DataContract]
    public class Device : DeviceIdentifier
    {
        public Device()
        {
        }

        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string DeviceType { get; set; }
        [DataMember]
        public DeviceProtocolType ProtocolType { get; set; }
        [DataMember]
        public Protocol Protocol { get; set; }
        [DataMember]
        public EndPoint EndPoint { get; set; }

        [DataMember]
        public string NetId { get; set; }

        [DataMember]
        public bool Disconnected { get; set; }
    }
}
