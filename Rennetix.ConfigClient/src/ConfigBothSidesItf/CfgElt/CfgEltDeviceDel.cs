using System.Runtime.Serialization;
using Rennetix.Model.Base;

namespace Rennetix.ConfigBothSidesItf.CfgElt
{
    /// <summary>
    /// Deletes the device of the given site and removes it from the Device Communication service.
    /// </summary>
    [DataContract]
    public class CfgEltDeviceDel : CfgEltBase
    {
        [DataMember]
        public DeviceModelBase Device { get; set; }
    }
}
