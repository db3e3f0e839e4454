/*
 * Reply that carries the device produced for a get-new-device request to a device-management
 * result visitor.
 */
namespace Ixvetia.RemoteReading.Message
{
    using System.Runtime.Serialization;
    using Ixvetia.RemoteReading.Dto;

    [DataContract]
    public class ResultGetNewDevice : ResultMessage
    {
        public ResultGetNewDevice()
        {
        }

        /// <summary>
        /// Gets or sets the device
        /// </summary>
        [DataMember]
        public DeviceDto Device { get; set; }

        public override string ToString()
        {
            // A null Device formats as empty text, giving "<base>::Device=[]".
            return string.Format("{0}::Device=[{1}]",
                base.ToString(),
                this.Device);
        }

        public override object Accept(IMessageVisitor visitor, object param)
        {
            return ((IDeviceManagementResultVisitor)visitor).VisitResultGetNewDevice(this, param);
        }
    }
}
