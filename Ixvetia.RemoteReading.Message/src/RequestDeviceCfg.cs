/*
 * Request for the configuration of a device given by DeviceId, dispatched to a device-management
 * visitor's VisitRequestDeviceConfig.
 */
namespace Ixvetia.RemoteReading.Message
{
    using System.Runtime.Serialization;
    using Rennetix.Services;
    using Ixvetia.RemoteReading.Dto;

    [DataContract]
    public class RequestDeviceCfg : RequestMessage
    {
        /// <summary>
        /// Passes a null client explicitly, which leaves the base in the same state as
        /// RequestDeviceCfg(null).
        /// </summary>
        public RequestDeviceCfg()
            : base(null)
        {
        }

        public RequestDeviceCfg(ClientDto client)
            : base(client)
        {
        }

        [DataMember]
        public string DeviceId { get; set; }

        public override string ToString()
        {
            // Writes only the base text, so DeviceId does not appear when this request is logged.
            return string.Format("{0}", base.ToString());
        }

        public override object Accept(IMessageVisitor visitor, object param)
        {
            return ((IDeviceManagementRequestVisitor)visitor).VisitRequestDeviceConfig(this, param);
        }
    }
}
