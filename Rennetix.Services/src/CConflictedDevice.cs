using System.Runtime.Serialization;

namespace Rennetix.Services
{
    /// <summary>
    /// Represent a conflicted device that was found after an auto detection process was done. 
    /// </summary>
    [DataContract]
    public class CConflictedDevice : CAutoDetectionDevice
    {
        /// <summary>
        /// This class adds no members of its own. The separate type only marks the device as
        /// conflicted.
        /// </summary>
        public CConflictedDevice()
        {
        }
    } 
}
