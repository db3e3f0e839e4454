using System.Runtime.Serialization;

namespace Rennetix.Services
{
    /// <summary>
    /// Represent a detected device after an auto detection process was done
    /// </summary>
    [DataContract]
    public class CAutoDetectedDevice : CAutoDetectionDevice
    {
        /// <summary>
        /// Extends the detection device with the name, type and enabled flag reported after a
        /// detection run.
        /// </summary>
        public CAutoDetectedDevice()
        {
        }

        /// <summary>
        /// Device's name extracted after a detection process. 
        /// </summary>
        [DataMember]
        public string DeviceName
        {
            get; 
            set;
        }

        /// <summary>
        /// Device's type extracted after a detection process. 
        /// </summary>
        [DataMember]
        public string DeviceType
        {
            get; 
            set;
        }
 
        /// <summary>
        /// Is the current device enabled.
        /// </summary>
        [DataMember]
        public bool DeviceEnabled
        {
            get;
            set;
        }
    }
}
