/*
 * Request to get a new device of a given device type and protocol, dispatched to a
 * device-management visitor.
 */
namespace Ixvetia.RemoteReading.Message
{
    using System.Runtime.Serialization;
    using Rennetix.Services;
    using Ixvetia.RemoteReading.Dto;

    /// <summary>
    /// Class for the request of get new device
    /// </summary>
    [DataContract]
    public class RequestGetNewDevice : RequestMessage
    {
        /// <summary>
        /// Initializes a new instance of the RequestGetNewDevice class.
        /// </summary>
        public RequestGetNewDevice()
            : this(null, string.Empty, DeviceProtocolType.ModBusTCP)
        {
        }

        /// <summary>
        /// Uses the same defaults as the parameterless constructor, an empty device type and
        /// ModBusTCP, but keeps the client.
        /// </summary>
        public RequestGetNewDevice(ClientDto client)
            : this(client, string.Empty, DeviceProtocolType.ModBusTCP)
        {
        }

        public RequestGetNewDevice(ClientDto client, string deviceType, DeviceProtocolType deviceProtocol)
            : base(client)
        {
            this.DeviceType = deviceType;
            this.DeviceProtocol = deviceProtocol;
        }



        /// <summary>
        /// Gets or sets the DeviceType
        /// </summary>
        [DataMember]
        public string DeviceType
        {
            get;
            set;
        }
        /// <summary>
        /// DeviceProtocol is an enum, unlike the string protocol fields of other requests, so a
        /// serialized value must match a DeviceProtocolType member.
        /// </summary>
        [DataMember]
        public DeviceProtocolType DeviceProtocol
        {
            get;
            set;
        }

        public override string ToString()
        {
            // string.Format writes the enum by its member name; for example, type "X" with
            // ModBusTCP gives "<base>::DeviceType=X::DeviceProtocol=ModBusTCP".
            return string.Format("{0}::DeviceType={1}::DeviceProtocol={2}",
                base.ToString(),
                this.DeviceType,
                this.DeviceProtocol);
        }

        public override object Accept(IMessageVisitor visitor, object param)
        {
            return ((IDeviceManagementRequestVisitor)visitor).VisitRequestGetNewDevice(this, param);
        }
    }
}
