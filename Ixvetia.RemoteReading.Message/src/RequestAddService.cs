/*
 * Request that names a device by id and a Modbus service configuration to add to it, dispatched to
 * a device-service visitor. The parameterless constructor goes to the base default constructor
 * rather than to base(client) with null.
 */
namespace Ixvetia.RemoteReading.Message
{
    using System.Runtime.Serialization;
    using Rennetix.Protocol;
    using Ixvetia.RemoteReading.Dto;

    [DataContract]
    public class RequestAddService : RequestMessage
    {
        public RequestAddService()
        {
        }

        public RequestAddService(ClientDto client)
            : base(client)
        {
        }

        [DataMember]
        public string DeviceID { get; set; }
        [DataMember]
        public ServiceConfigurationModbusDto Service { get; set; }

        public override string ToString()
        {
            // Joins the base text, the device id and the service configuration's own text, each
            // separated by "::".
            return string.Format("{0}::Device={1}::ServiceConfig=[{2}]",
                base.ToString(),
                this.DeviceID,
                this.Service.ToString());
        }

        public override object Accept(IMessageVisitor visitor, object param)
        {
            return ((IDeviceServiceRequestVisitor)visitor).VisitRequestAddService(this, param);
        }
    }
}
