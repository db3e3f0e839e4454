/*
 * Carries a device description from a client to a device-management visitor. All three
 * constructors funnel into the two-argument one, so Device stays null unless one is passed or it
 * is set afterwards.
 */
namespace Ixvetia.RemoteReading.Message
{
    using System.Runtime.Serialization;
    using Rennetix.Services;
    using Ixvetia.RemoteReading.Dto;

    /// <summary>
    /// Class for the request of add device
    /// </summary>
    [DataContract]
    public class RequestAddDevice : RequestMessage
    {
        public RequestAddDevice()
            : this(null, null)
        {
        }

        public RequestAddDevice(ClientDto client)
            : this(client, null)
        {
        }

        public RequestAddDevice(ClientDto client, DeviceDto device)
            : base(client)
        {
            this.Device = device;
        }

        [DataMember]
        public DeviceDto Device { get; set; }

        public override string ToString()
        {
            // string.Format writes a null argument as empty text, so a request with no device logs
            // as "<base>::Device=[]".
            return string.Format("{0}::Device=[{1}]",
                base.ToString(),
                this.Device);
        }

        public override object Accept(IMessageVisitor visitor, object param)
        {
            return ((IDeviceManagementRequestVisitor)visitor).VisitRequestAddDevice(this, param);
        }
    }
}
