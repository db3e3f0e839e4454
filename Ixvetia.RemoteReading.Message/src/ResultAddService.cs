/*
 * Reply to an add-service request that carries a device id and a Modbus service configuration to a
 * device-service result visitor. Unlike the request, it keeps the base ToString.
 */
namespace Ixvetia.RemoteReading.Message
{
    using System.Runtime.Serialization;
    using Rennetix.Protocol;
    using Ixvetia.RemoteReading.Dto;

    [DataContract]
    public class ResultAddService : ResultMessage
    {
        public ResultAddService()
        {
        }

        [DataMember]
        public string DeviceID { get; set; }
        [DataMember]
        public ServiceConfigurationModbusDto Service { get; set; }

        public override object Accept(IMessageVisitor visitor, object param)
        {
            return ((IDeviceServiceResultVisitor)visitor).VisitResultAddService(this, param);
        }
    }
}
