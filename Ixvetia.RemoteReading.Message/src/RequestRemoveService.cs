/*
 * Request that identifies a service on a device by name and index for removal, dispatched to a
 * device-service visitor.
 */
namespace Ixvetia.RemoteReading.Message
{
    using System.Runtime.Serialization;
    using Ixvetia.RemoteReading.Dto;

    [DataContract]
    public class RequestRemoveService : RequestMessage
    {
        public RequestRemoveService()
        {
        }

        public RequestRemoveService(ClientDto client)
            : base(client)
        {
        }

        [DataMember]
        public string DeviceID { get; set; }

        [DataMember]
        public string ServiceName { get; set; }
        /// <summary>
        /// ServiceIndex is 0 when not set and is not part of ToString.
        /// </summary>
        [DataMember]
        public int ServiceIndex { get; set; }

        public override string ToString()
        {
            // The service name is written under the ServiceConfig label; for example, device "D1"
            // and service "Temp" give "<base>::Device=D1::ServiceConfig=[Temp]".
            return string.Format("{0}::Device={1}::ServiceConfig=[{2}]",
                base.ToString(),
                this.DeviceID,
                this.ServiceName.ToString());
        }

        public override object Accept(IMessageVisitor visitor, object param)
        {
            return ((IDeviceServiceRequestVisitor)visitor).VisitRequestRemoveService(this, param);
        }
    }
}
