using System.Runtime.Serialization;

namespace Ixvetia.RemoteReading.Dto
{
    /// <summary>
    /// Device state entry; the name and the numeric id are separate members.
    /// </summary>
    [DataContract]
    public class DeviceStateInfoDto : BaseDto
    {
        public DeviceStateInfoDto()
        { }

        /// <summary>
        /// Device state name from DeviceStatus.xml
        /// </summary>
        [DataMember]
        public string StateID { get; set; }

        /// <summary>
        /// Device state id from DeviceStatus.xml
        /// </summary>
        [DataMember]
        public int DeviceStateID { get; set; }

        public override string ToString()
        {
            // BaseDto does not override ToString, so this prints the full type name first.
            return string.Format("{0}::StateID={1}::DeviceStateID={2}",
                base.ToString(), StateID, DeviceStateID);
        }

    }

}
