/*
 * Reply that lists the devices found by a browse request, passed to a device-management result
 * visitor.
 */
namespace Ixvetia.RemoteReading.Message
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using Ixvetia.RemoteReading.Dto;

    [DataContract]
    public class ResultBrowseDevice : ResultMessage
    {
        public ResultBrowseDevice()
        {
        }

        /// <summary>
        /// Gets or sets the devices
        /// </summary>
        [DataMember]
        public IList<DeviceDto> Devices { get; set; }

        public override string ToString()
        {
            // The list object itself is formatted, so a null list gives "Devices=[]" and a set
            // list gives its type text rather than each device.
            return string.Format("{0}::Devices=[{1}]",
                base.ToString(),
                this.Devices);
        }

        public override object Accept(IMessageVisitor visitor, object param)
        {
            return ((IDeviceManagementResultVisitor)visitor).VisitResultBrowseDevice(this, param);
        }
    }
}
