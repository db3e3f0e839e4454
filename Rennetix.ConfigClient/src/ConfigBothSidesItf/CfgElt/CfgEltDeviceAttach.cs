using System.Runtime.Serialization;

namespace Rennetix.ConfigBothSidesItf.CfgElt
{
    /// <summary>
    /// Attaches the device of a site to a client.
    /// </summary>
    [DataContract]
    public class CfgEltDeviceAttach : CfgEltBase
    {
        [DataMember]
        public long SiteId { get; set; }

        [DataMember]
        public string DeviceId { get; set; }

        [DataMember]
        public string ClientId { get; set; }
    }
}
