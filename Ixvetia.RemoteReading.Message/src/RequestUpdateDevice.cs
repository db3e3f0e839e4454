/*
 * Request that carries an updated device description for a device-management visitor.
 */
namespace Ixvetia.RemoteReading.Message
{
    using System.Runtime.Serialization;
    using Ixvetia.RemoteReading.Dto;

    [DataContract]
    public class RequestUpdateDevice : RequestMessage
    {
        /// <summary>
        /// Does not chain to another constructor, so Device is null here, as it is with the
        /// client-only constructor.
        /// </summary>
        public RequestUpdateDevice()
        {
        }

        public RequestUpdateDevice(ClientDto client)
            : this(client, null)
        {
        }

        public RequestUpdateDevice(ClientDto client, DeviceDto device)
            : base(client)
        {
            this.Device = device;
        }

        [DataMember]
        public DeviceDto Device { get; set; }

        public override string ToString()
        {
            // Writes the base text followed by "::DeviceDto=" and the device's own text.
            return string.Format("{0}::DeviceDto={1}", base.ToString(), this.Device.ToString());
        }

        public override object Accept(IMessageVisitor visitor, object param)
        {
            return ((IDeviceManagementRequestVisitor)visitor).VisitRequestUpdateDevice(this, param);
        }
    }
}
