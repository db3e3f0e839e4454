using System.Runtime.Serialization;
using Rennetix.Model.Base;

namespace Rennetix.ConfigBothSidesItf.CfgElt
{
    /// <summary>
    /// Overwrites the name and IP address of the site whose SiteId is given.
    /// </summary>
    [DataContract]
    public class CfgEltSiteUpd : CfgEltBase
    {
        [DataMember]
        public SiteModelBase Site { get; set; }
    }
}
