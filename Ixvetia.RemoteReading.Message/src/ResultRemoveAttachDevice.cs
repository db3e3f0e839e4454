/*
 * Reply to a single detach request with no fields of its own, routed to
 * VisitResultRemoveAttachDevice.
 */
namespace Ixvetia.RemoteReading.Message
{
    using System.Runtime.Serialization;

    [DataContract]
    public class ResultRemoveAttachDevice : ResultMessage
    {
        public ResultRemoveAttachDevice()
        {

        }

        public override object Accept(IMessageVisitor visitor, object param)
        {
            return ((IDeviceManagementResultVisitor)visitor).VisitResultRemoveAttachDevice(this, param);
        }
    }
}
