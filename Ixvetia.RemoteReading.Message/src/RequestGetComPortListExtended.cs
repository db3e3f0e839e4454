/*
 * Request for the list of COM ports at the site named in SiteIP, dispatched to a device-management
 * visitor through VisitRequestGetComPortListExtended.
 */
namespace Ixvetia.RemoteReading.Message
{
    using System.Runtime.Serialization;
    using Rennetix.Services;
    using Ixvetia.RemoteReading.Dto;

    [DataContract]
    public class RequestGetComPortListExtended : RequestMessage
    {
        public RequestGetComPortListExtended()
            : base(null)
        {
        }

        public RequestGetComPortListExtended(ClientDto client)
            : base(client)
        {
        }

        [DataMember]
        public string SiteIP { get; set; }

        public override string ToString()
        {
            // Returns empty text, so neither the base details nor SiteIP appear when this message
            // is logged.
            return string.Empty;
        }

        public override object Accept(IMessageVisitor visitor, object param)
        {
            return ((IDeviceManagementRequestVisitor)visitor).VisitRequestGetComPortListExtended(this, param);
        }
    }
}
