/*
 * Extends a device with its list of frames. The constructor does not create the list, so it is
 * null until assigned.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Ixvetia.RemoteReading.Dto
{
    [DataContract]
    public class ModbusGenericDeviceDto : DeviceDto
    {
        public ModbusGenericDeviceDto()
        { }

        [DataMember]
        public List<FrameDto> Frames
        { get; set; }
    }

}
