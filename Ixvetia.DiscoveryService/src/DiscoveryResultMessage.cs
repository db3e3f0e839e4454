/*
 * Result returned by AutoDiscovery, adding the discovered device tree, named "devices" in JSON.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Ixvetia.DiscoveryService
{
    [DataContract]
    public class DiscoveryResultMessage : ResultMessage
    {
        [JsonProperty("devices")]
        [DataMember]
        public List<DiscoveredDevice> Devices { get; set; }
    }
}
