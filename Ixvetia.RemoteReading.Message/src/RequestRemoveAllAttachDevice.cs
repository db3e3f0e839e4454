/*
 * Request with no data of its own, handled by VisitRequestRemoveAllAttachDevice; only the base
 * client travels with it.
 */
namespace Ixvetia.RemoteReading.Message
{
    using System.Runtime.Serialization;
    using Ixvetia.RemoteReading.Dto;

    /// <summary>
    /// Class for the request of remove all attach device
    /// </summary>
    [DataContract]
    public class RequestRemoveAllAttachDevice : RequestMessage
    {
        public RequestRemoveAllAttachDevice()
        {
        }

        public RequestRemoveAllAttachDevice(ClientDto client)
            : base(client)
        {
        }

        public override object Accept(IMessageVisitor visitor, object param)
        {
            // The cast throws InvalidCastException if the visitor does not implement
            // IDeviceManagementRequestVisitor.
            return ((IDeviceManagementRequestVisitor)visitor).VisitRequestRemoveAllAttachDevice(this, param);
        }
    }
}
