/*
 * Reply to an attach request with no fields of its own, so all of its content comes from
 * ResultMessage.
 */
namespace Ixvetia.RemoteReading.Message
{
    using System.Runtime.Serialization;

    [DataContract]
    public class ResultAttachToDevice : ResultMessage
    {
        public ResultAttachToDevice()
        {
        }

        public override object Accept(IMessageVisitor visitor, object param)
        {
            return ((IDeviceManagementResultVisitor)visitor).VisitResultAttachToDevice(this, param);
        }
    }
}
