/*
 * Serializable model of one discovered device, with its address, protocol data and the nested
 * devices reached through it. AutoDiscoveryManager builds it from SSDP descriptions, nests
 * children to form a tree of gateways, and uses At for cache expiry.
 */
using Newtonsoft.Json;
using Ixvetia.Framework.Extension;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Ixvetia.DiscoveryService
{
    [JsonObject, DataContract]
    public class DiscoveredDevice
    {
        /// <summary>
        /// Child is created here so that callers can add and query children without null checks.
        /// </summary>
        public DiscoveredDevice()
        {
            Child = new List<DiscoveredDevice>();
        }

        [JsonProperty("uuid"), DataMember]
        public string Uuid { get; set; }

        [JsonProperty("netId"), DataMember]
        public string NetID { get; set; }

        [JsonProperty("friendlyName"), DataMember]
        public string FriendlyName { get; set; }

        /// <summary>
        /// The device type is serialized under the key "modelName".
        /// </summary>
        [JsonProperty("modelName"), DataMember]
        public string DeviceType { get; set; }

        [JsonProperty("modelNumber"), DataMember]
        public int ModelNumber { get; set; }

        [JsonProperty("addressIp"), DataMember]
        public string AddressIP { get; set; }

        [JsonProperty("port"), DataMember]
        public int Port { get; set; }

        [JsonProperty("protocol"), DataMember]
        public string Protocol { get; set; }

        [JsonProperty("addressModbus"), DataMember]
        public string AddressModbus { get; set; }

        [JsonProperty("children"), DataMember]
        public List<DiscoveredDevice> Child { get; set; }

        [JsonProperty("isGateway"), DataMember]
        public bool IsGateway { get; set; }

        /// <summary>
        /// Unix timestamp set by CreateModel; cache age is measured from it.
        /// </summary>
        public long? At { get; set; }
    }
}
