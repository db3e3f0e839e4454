using System.Runtime.Serialization;
using Rennetix.Services.Setup;

namespace Rennetix.Services
{
    /// <summary>
    /// Describes one device found by auto detection. All of its fields travel through
    /// serialization.
    /// </summary>
    [DataContract]
    public class CAutoDetectionDevice
    {
        public CAutoDetectionDevice()
        { }

        [DataMember()]
        public string DeviceName { get; set; }
        [DataMember()]
        public string DeviceType { get; set; }
        /// <summary>
        /// Stored as a number, unlike the string name, type and id.
        /// </summary>
        [DataMember()]
        public int DeviceAddress { get; set; }
        [DataMember()]
        public string DeviceID { get; set; }
        [DataMember()]
        public bool DeviceEnabled { get; set; }
    }
}
