using System.Runtime.Serialization;

namespace Rennetix.ConfigBothSidesItf.BrowseElt
{
    /// <summary>
    /// A query on the configuration; the service picks the manager from the concrete type.
    /// </summary>
    [DataContract]
    public abstract class BrowseEltBase
    {
    }
}
