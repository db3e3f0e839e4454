/*
 * Reply to an update request with no fields of its own. Its Accept goes to VisitGenericResult
 * rather than to a method named for updates.
 */
namespace Ixvetia.RemoteReading.Message
{
    using System.Runtime.Serialization;
    using Ixvetia.RemoteReading.Dto;

    [DataContract]
    public class ResultUpdateDevice : ResultMessage
    {
        public ResultUpdateDevice()
        {
        }

        public override object Accept(IMessageVisitor visitor, object param)
        {
            return ((IDeviceManagementResultVisitor)visitor).VisitGenericResult(this, param);
        }
    }
}
