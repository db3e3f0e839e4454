/*
 * Reply to a remove-all-attachments request with no fields of its own, routed to
 * VisitResultRemoveAllAttachDevice.
 */
namespace Ixvetia.RemoteReading.Message
{
    using System.Runtime.Serialization;
    using Ixvetia.RemoteReading.Dto;

    [DataContract]
    public class ResultRemoveAllAttachDevice : ResultMessage
    {
        public ResultRemoveAllAttachDevice()
        {
        }

        public override object Accept(IMessageVisitor visitor, object param)
        {
            return ((IDeviceManagementResultVisitor)visitor).VisitResultRemoveAllAttachDevice(this, param);
        }
    }
}
