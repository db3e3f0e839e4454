/*
 * Request for the COM ports at the site in SiteIP. It has the same shape as the extended port-list
 * request but is dispatched to its own visit method.
 */
namespace Ixvetia.RemoteReading.Message
{
    using System.Runtime.Serialization;
    using Rennetix.Services;
    using Ixvetia.RemoteReading.Dto;

    [DataContract]
    public class RequestGetDCSComPorts : RequestMessage
    {
        public RequestGetDCSComPorts()
        {
        }

        public RequestGetDCSComPorts(ClientDto client)
            : base(client)
        {
        }

        [DataMember]
        public string SiteIP { get; set; }

        public override string ToString()
        {
            // Empty text here means logs of this request show nothing, not even the base details.
            return string.Empty;
        }

        public override object Accept(IMessageVisitor visitor, object param)
        {
            return ((IDeviceManagementRequestVisitor)visitor).VisitRequestGetDCSComPorts(this, param);
        }
    }
}
