using System.Runtime.Serialization;

namespace Rennetix.ConfigBothSidesItf.CfgElt
{
    /// <summary>
    /// Deletes the site with the given id.
    /// </summary>
    [DataContract]
    public class CfgEltSiteDel : CfgEltBase
    {
        [DataMember]
        public long SiteId { get; set; }
    }
}
