/*
 * Reply to a disconnect request with no fields, routed to an authentication result visitor rather
 * than a device one.
 */
namespace Ixvetia.RemoteReading.Message
{
    using System.Runtime.Serialization;

    [DataContract]
    public class ResultDisconnect : ResultMessage
    {
        public ResultDisconnect()
        {
        }

        public override object Accept(IMessageVisitor visitor, object param)
        {
            return ((IAuthentificationResultVisitor)visitor).VisitResultDisconnect(this, param);
        }
    }
}
