using System.Runtime.Serialization;

namespace Rennetix.ConfigBothSidesItf.BrowseElt
{
    /// <summary>
    /// Lists every site.
    /// </summary>
    [DataContract]
    public class BrowseEltSite : BrowseEltBase
    {
    }
}
