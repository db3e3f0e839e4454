/*
 * Reply that carries a DeviceDto entry for each device it reports, handled by a device-management
 * result visitor.
 */
namespace Ixvetia.RemoteReading.Message
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using Ixvetia.RemoteReading.Dto;

    [DataContract]
    public class ResultGetDevicesInfo : ResultMessage
    {
        public ResultGetDevicesInfo()
        {
            // Starts empty, so handlers can add devices without a null check and ToString works on
            // a freshly built reply.
            this.Devices = new List<DeviceDto>();
        }

        /// <summary>
        /// Gets or sets the device
        /// </summary>
        [DataMember]
        public List<DeviceDto> Devices { get; set; }

        /// <summary>
        /// Converts to string.
        /// </summary>
        /// <returns>The string which contains the devices.</returns>
        public override string ToString()
        {
            // List.ToString yields the list's type name, so device contents do not show in the
            // log.
            return string.Format("{0}::Devices={1}",
                base.ToString(),
                this.Devices.ToString());
        }

        public override object Accept(IMessageVisitor visitor, object param)
        {
            return ((IDeviceManagementResultVisitor)visitor).VisitResultGetDevicesInfo(this, param);
        }
    }
}
