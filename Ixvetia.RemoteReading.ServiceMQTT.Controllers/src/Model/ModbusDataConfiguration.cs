using System.Runtime.Serialization;
using Rennetix.Services;

namespace Ixvetia.RemoteReading.ServiceMQTT.Model
{
    /// <summary>
    /// A user-defined Modbus data point: the frame it is read from, its registers and how they are
    /// decoded.
    /// </summary>
    [DataContract]
    public class ModbusDataConfiguration : ModbusDataConfigurationIdentifier
    {
        [DataMember]
        public string FrameName { get; set; }

        [DataMember]
        public int DataStartAddress { get; set; }

        [DataMember]
        public int DataLength { get; set; }

        [DataMember]
        public DataType DataType { get; set; }

        [DataMember]
        public DataEncoding DataEncoding { get; set; }

        [DataMember]
        public int FuntionCode { get; set; }

        [DataMember]
        public string Unit { get; set; }

        [DataMember]
        public double UnitScale { get; set; }
    }
}
