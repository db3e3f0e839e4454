using System.Runtime.Serialization;

namespace Rennetix.ConfigBothSidesItf.CfgElt
{
    /// <summary>
    /// Removes a client's attached devices; an empty device id or site id means all of them. SiteId is a number written as text.
    /// </summary>
    [DataContract]
    public class CfgEltDeviceDelAttach : CfgEltBase
    {
        [DataMember]
        public string DeviceID { get; set; }

        [DataMember]
        public string SiteId { get; set; }

        [DataMember]
        public string ClientId { get; set; }
    }
}
