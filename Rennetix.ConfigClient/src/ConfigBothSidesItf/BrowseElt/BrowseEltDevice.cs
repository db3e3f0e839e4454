using System.Runtime.Serialization;
using Rennetix.Device;

namespace Rennetix.ConfigBothSidesItf.BrowseElt
{
    /// <summary>
    /// Finds devices by client, by id (within a site when SiteId is above 0), by configuration, or lists those of a site.
    /// </summary>
    [DataContract]
    public class BrowseEltDevice : BrowseEltBase
    {
        [DataMember]
        public string ClientId { get; set; }

        [DataMember]
        public string DeviceId { get; set; }

        [DataMember]
        public long SiteId { get; set; }

        [DataMember]
        public DeviceConfig DCSConfig { get; set; }
    }
}
