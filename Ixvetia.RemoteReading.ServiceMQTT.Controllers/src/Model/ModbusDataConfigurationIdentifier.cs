using System.Runtime.Serialization;
using Ixvetia.RemoteReading.MQTT.Message;

namespace Ixvetia.RemoteReading.ServiceMQTT.Model
{
    /// <summary>
    /// Names a user-defined Modbus data point of a device by its name and index.
    /// </summary>
    [DataContract]
    public class ModbusDataConfigurationIdentifier : Payload
    {
        [DataMember]
        public string DataPointName { get; set; }

        [DataMember]
        public int DataPointIndex { get; set; }
    }
}
