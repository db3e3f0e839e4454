/*
 * Names a frame by its start address and length; frames are listed per device in
 * ModbusGenericDeviceDto.
 */
using System.Runtime.Serialization;

namespace Ixvetia.RemoteReading.Dto
{
    [DataContract]
    public class FrameDto : BaseDto
    {
        public FrameDto()
        { }

        [DataMember]
        public string Name
        {
            get; set;
        }
        [DataMember]
        public int StartAddress
        {
            get; set;
        }
        [DataMember]
        public int Len
        {
            get; set;
        }
    }
}
