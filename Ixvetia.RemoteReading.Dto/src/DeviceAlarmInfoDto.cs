using System.Runtime.Serialization;

namespace Ixvetia.RemoteReading.Dto
{
    /// <summary>
    /// Alarm catalog entry for one device.
    /// </summary>
    [DataContract]
    public class DeviceAlarmInfoDto : BaseDto
    {
        public DeviceAlarmInfoDto()
        { }

        /// <summary>
        /// Unique Alarm name from AlarmList.xml for the selected device
        /// </summary>
        [DataMember]
        public string AlarmID { get; set; }

        /// <summary>
        /// Device Alarm ID from AlarmList.xml
        /// </summary>
        [DataMember]
        public int DeviceAlarmID { get; set; }

        public override string ToString()
        {
            // Printed after the base type name.
            return string.Format("{0}::AlarmID={1}::DeviceAlarmID={2}",
                base.ToString(), AlarmID, DeviceAlarmID);
        }

    }
}
