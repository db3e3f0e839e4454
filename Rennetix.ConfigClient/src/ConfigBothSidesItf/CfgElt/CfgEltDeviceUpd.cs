using System.Runtime.Serialization;
using Rennetix.Model.Base;

namespace Rennetix.ConfigBothSidesItf.CfgElt
{
    /// <summary>
    /// Updates a device (added when unknown) and pushes its configuration to the Device Communication service.
    /// </summary>
    [DataContract]
    public class CfgEltDeviceUpd : CfgEltBase
    {
        [DataMember]
        public DeviceModelBase Device { get; set; }
    }
}
