using System.Runtime.Serialization;
using Rennetix.Device;

namespace Rennetix.ConfigBothSidesItf.CfgElt
{
    /// <summary>
    /// Adds a device to the site with the given IP address, creating that site when none exists.
    /// </summary>
    [DataContract]
    public class CfgEltDeviceBySiteIPAddressAdd : CfgEltBase
    {
        [DataMember]
        public string SiteIPAddress { get; set; }

        [DataMember]
        public string DeviceId { get; set; }

        [DataMember]
        public string DeviceName { get; set; }

        [DataMember]
        public string GroupName { get; set; }

        [DataMember]
        public DeviceConfig DCSConfig { get; set; }
    }
}
