using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Ixvetia.RemoteReading.Dto
{
    /// <summary>
    /// Catalog summary of a device.
    /// </summary>
    [DataContract]
    public class GenericDeviceInfoDto : BaseDto
    {
        public GenericDeviceInfoDto()
        {
            // All three lists start empty. After deserialization they may be null if the sender
            // omits them.
            DetailsPerProtocol = new List<GenericDeviceInfoPerProtocolDto>();
            SupportedStates = new List<DeviceStateInfoDto>();
            SupportedAlarms = new List<DeviceAlarmInfoDto>();
        }

        /// <summary>
        /// Device protocol(s) details from DeviceCatalog.xml
        /// </summary>
        [DataMember]
        public List<GenericDeviceInfoPerProtocolDto> DetailsPerProtocol { get; set; }

        /// <summary>
        /// Device supported states from DeviceStatus.xml
        /// </summary>
        [DataMember]
        public List<DeviceStateInfoDto> SupportedStates { get; set; }

        /// <summary>
        /// Device supported alarms from AlarmList.xml
        /// </summary>
        [DataMember]
        public List<DeviceAlarmInfoDto> SupportedAlarms { get; set; }

        /// <summary>
        /// Device type from DeviceCatalog.xml
        /// Mulitplier, RCU, PDU, UPS etc.
        /// </summary>
        [DataMember]
        public string DeviceType { get; set; }

        /// <summary>
        /// Device firmware and hardware versions
        /// </summary>
        [DataMember]
        public string ManufacturerInfo { get; set; }

        public override string ToString()
        {
            // A null list prints as empty brackets. Each element uses its own ToString, so a null
            // element would throw.
            return string.Format("{0}::DeviceType={1}::DetailsPerProtocol=[{2}]::SupportedStates=[{3}]::SupportedAlarms=[{4}]::ManufacturerInfo={5}",
                base.ToString(), DeviceType,
                DetailsPerProtocol == null ? null : string.Join(";", DetailsPerProtocol.Select(s => s.ToString())),
                SupportedStates == null ? null : string.Join(";", SupportedStates.Select(s => s.ToString())),
                SupportedAlarms == null ? null : string.Join(";", SupportedAlarms.Select(s => s.ToString())),
                ManufacturerInfo
                );
        }

    }

}
