using System.Runtime.Serialization;
using Rennetix.Device;

namespace Rennetix.ConfigBothSidesItf.CfgElt
{
    /// <summary>
    /// Adds a device to the site with the given id, or overwrites it when the site already holds it.
    /// </summary>
    [DataContract]
    public class CfgEltDeviceAdd : CfgEltBase
    {
        [DataMember]
        public string DeviceId { get; set; }

        [DataMember]
        public string DeviceName { get; set; }

        [DataMember]
        public string GroupName { get; set; }

        [DataMember]
        public long SiteId { get; set; }

        [DataMember]
        public DeviceConfig DCSConfig { get; set; }
    }
}
