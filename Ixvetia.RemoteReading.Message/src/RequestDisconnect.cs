/*
 * Request that ends a client session. It carries nothing beyond the client and goes to an
 * authentication visitor rather than a device one.
 */
namespace Ixvetia.RemoteReading.Message
{
    using System.Runtime.Serialization;
    using Ixvetia.RemoteReading.Dto;

    [DataContract]
    public class RequestDisconnect : RequestMessage
    {
        public RequestDisconnect()
        {
        }

        public RequestDisconnect(ClientDto client)
            : base(client)
        {
        }

        public override object Accept(IMessageVisitor visitor, object param)
        {
            return ((IAuthentificationRequestVisitor)visitor).VisitRequestDisconnect(this, param);
        }
    }
}
