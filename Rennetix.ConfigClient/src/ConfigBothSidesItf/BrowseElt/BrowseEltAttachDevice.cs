using System.Runtime.Serialization;

namespace Rennetix.ConfigBothSidesItf.BrowseElt
{
    /// <summary>
    /// Lists client-device attachments; each filter that is set narrows the result.
    /// </summary>
    [DataContract]
    public class BrowseEltAttachDevice : BrowseEltBase
    {
        [DataMember]
        public string ClientId { get; set; }

        [DataMember]
        public string DeviceId { get; set; }

        [DataMember]
        public long SiteId { get; set; }
    }
}
