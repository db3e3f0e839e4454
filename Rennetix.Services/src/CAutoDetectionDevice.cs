using System.Runtime.Serialization;

namespace Rennetix.Services
{
    /// <summary>
    /// Represent a main device that has auto detection list.
    /// This device is Diris Modbus device (has an assigned IP)
    /// </summary>
    [DataContract]
    public partial class CAutoDetectionDevice 
    {
        /// <summary>
        /// Holds the identity fields shared by detected and conflicted devices. DeviceAddress and
        /// DeviceIPAddress are separate values, and DeviceID is kept as a string.
        /// </summary>
        public CAutoDetectionDevice()
        {
        }

        /// <summary>
        /// Assigned address by the current device
        /// </summary>
        [DataMember]
        public int DeviceAddress
        {
            get; 
            set;
        }

        /// <summary>
        /// Assigned IP Address by the current device
        /// </summary>
        [DataMember]
        public string DeviceIPAddress
        {
            get; 
            set;
        }

        /// <summary>
        /// Unique device ID in system
        /// </summary>
        [DataMember]
        public string DeviceID
        {
            get; 
            set;
        }

        /// <summary>
        /// This device view is marked as an object that has to be updated in the system
        /// </summary>
        [DataMember]
        public bool ToUpdate
        {
            get; 
            set;
        }
    }
}
