/*
 * JSON and data-contract shape holding a single device IP address string.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace Ixvetia.DiscoveryService
{
    [JsonObject, DataContract]
    public class DeviceAddress
    {
        [JsonProperty("addressIp"), DataMember]
        public string AddressIP { get; set; }
    }
}
