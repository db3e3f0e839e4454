/*
 * Request naming a single device id to detach from, handled by a device-management visitor. It
 * keeps RequestMessage's ToString, so DeviceID does not appear in its log text.
 */
namespace Ixvetia.RemoteReading.Message
{
    using System.Runtime.Serialization;
    using Ixvetia.RemoteReading.Dto;

    /// <summary>
    /// Class for the request of remove attach to device
    /// </summary>
    [DataContract]
    public class RequestRemoveAttachDevice : RequestMessage
    {
        public RequestRemoveAttachDevice()
        {
        }

        public RequestRemoveAttachDevice(ClientDto client)
            : base(client)
        {
        }

        [DataMember]
        public string DeviceID { get; set; }

        public override object Accept(IMessageVisitor visitor, object param)
        {
            return ((IDeviceManagementRequestVisitor)visitor).VisitRequestRemoveAttachDevice(this, param);
        }
    }
}
