/*
 * Holds the name, type and enabled flag of one auto-detected device, each marked as a DataMember
 * for data-contract serialization.
 */
using System.Runtime.Serialization;
using Rennetix.Services.Setup;

namespace Rennetix.Services
{
    public partial class CAutoDetectionDevice
    {
        [DataMember()]
        public string DeviceName { get; set; }
        [DataMember()]
        public string DeviceType { get; set; }
        [DataMember()]
        public bool DeviceEnabled { get; set; }
    }
}
