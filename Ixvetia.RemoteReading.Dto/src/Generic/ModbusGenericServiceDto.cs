/*
 * Extends a service description with one Modbus read: the frame name, function code, start address
 * and register length, and how to turn the raw data into a value (data type, byte order, scale,
 * unit). These fields are serialized together with the inherited ServiceDto members.
 */
using System.Runtime.Serialization;
using Ixvetia.RemoteReading.Dto;

namespace Ixvetia.RemoteReading.Dto.Generic
{
    [DataContract]
    public class ModbusGenericServiceDto : ServiceDto
    {
        public ModbusGenericServiceDto()
        {
        }

        [DataMember]
        public string FrameName { get; set; }
        [DataMember]
        public int FunctionCode { get; set; }
        [DataMember]
        public int StartAdress { get; set; }
        [DataMember]
        public int Len { get; set; }
        [DataMember]
        public string DataType { get; set; }
        [DataMember]
        public string Unit { get; set; }
        [DataMember]
        public double Scale { get; set; }
        [DataMember]
        public string ByteOrder { get; set; }
    }
}
