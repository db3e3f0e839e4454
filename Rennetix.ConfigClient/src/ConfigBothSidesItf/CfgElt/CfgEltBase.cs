using System.Runtime.Serialization;

namespace Rennetix.ConfigBothSidesItf.CfgElt
{
    /// <summary>
    /// A change to the configuration; the service picks the manager from the concrete type.
    /// </summary>
    [DataContract]
    public abstract class CfgEltBase
    {
    }
}
