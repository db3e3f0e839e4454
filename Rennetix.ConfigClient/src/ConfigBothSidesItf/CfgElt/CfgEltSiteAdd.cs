using System.Runtime.Serialization;

namespace Rennetix.ConfigBothSidesItf.CfgElt
{
    /// <summary>
    /// Adds a site with the given name and IP address.
    /// </summary>
    [DataContract]
    public class CfgEltSiteAdd : CfgEltBase
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string IpAddress { get; set; }
    }
}
