/*
 * Entry of the device type mapping: mapped type name and gateway flag.
 */
using Newtonsoft.Json;

namespace Ixvetia.DiscoveryService
{
    public class DeviceTypeInfo
    {
        [JsonProperty("type")]
        public string DeviceType { get; set; }
        [JsonProperty("isGateway")]
        public bool IsGateway { get; set; }
    }
}
