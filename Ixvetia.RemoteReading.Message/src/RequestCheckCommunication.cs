/*
 * Request asking whether a device, named by its id, can be reached, dispatched to a
 * device-management visitor.
 */
namespace Ixvetia.RemoteReading.Message
{
    using System.Runtime.Serialization;
    using Ixvetia.RemoteReading.Dto;

    [DataContract]
    public class RequestCheckCommunication : RequestMessage
    {
        /// <summary>
        /// Both shorter constructors pass an empty id and ModBusTCP, so the id has to be set
        /// afterwards through DeviceID.
        /// </summary>
        public RequestCheckCommunication()
            : this(null, string.Empty, DeviceProtocolType.ModBusTCP)
        {
        }

        public RequestCheckCommunication(ClientDto client)
            : this(client, string.Empty, DeviceProtocolType.ModBusTCP)
        {
        }

        public RequestCheckCommunication(ClientDto client, string deviceId, DeviceProtocolType deviceProtocol)
            : base(client)
        {
            this.DeviceID = deviceId;
        }
        
        [DataMember]
        public string DeviceID
        {
            get;
            set;
        }

        public override string ToString()
        {
            // Writes only the id under the DeviceType label and no base text; for example, id "D1"
            // gives "DeviceType=D1".
            return string.Format("DeviceType={0}", this.DeviceID);
        }

        public override object Accept(IMessageVisitor visitor, object param)
        {
            return ((IDeviceManagementRequestVisitor)visitor).VisitRequestCheckCommunication(this, param);
        }
    }
}
