/*
 * Modbus details of one data point, which DataMapper copies into a Modbus generic provider.
 */
using Ixvetia.EnergyServer.Model;
using System.Runtime.Serialization;

namespace Ixvetia.DataLogger.ServiceMQTT.Model
{
    [DataContract]
    public class ModbusDataConfiguration
    {
        public ModbusDataConfiguration()
        {
        }

        [DataMember]
        public string FrameName { get; set; }

        /// <summary>
        /// Becomes the provider's Address; FuntionCode and DataType are copied alongside.
        /// </summary>
        [DataMember]
        public int DataStartAddress { get; set; }

        [DataMember]
        public FunctionType FuntionCode { get; set; }

        [DataMember]
        public ModbusGenericDataType DataType { get; set; }
    }
}
