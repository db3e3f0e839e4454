/*
 * Request for information on a set of devices given by id, handled by a device-management visitor.
 */
namespace Ixvetia.RemoteReading.Message
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;
    using Rennetix.Services;
    using Ixvetia.RemoteReading.Dto;

    [DataContract]
    public class RequestGetDevicesInfo : RequestMessage
    {

        /// <summary>
        /// Unlike the client constructor, this one leaves DevicesID null.
        /// </summary>
        public RequestGetDevicesInfo()
        {
        }

        public RequestGetDevicesInfo(ClientDto client)
            : base(client)
        {
            // Starts with an empty list, so ids can be added once the message is built.
            this.DevicesID = new List<string>();
        }

        /// <summary>
        /// Gets or sets the device id
        /// </summary>
        [DataMember]
        public List<string> DevicesID { get; set; }

        /// <summary>
        /// Converts to string.
        /// </summary>
        /// <returns>The string which contains the device ids.</returns>
        public override string ToString()
        {
            // ToList copies the ids into a new List, and List.ToString returns the list's type
            // name, not the ids it holds.
            return string.Format("{0}::Device={1}",
                base.ToString(),
                this.DevicesID.ToList().ToString());
        }

        public override object Accept(IMessageVisitor visitor, object param)
        {
            return ((IDeviceManagementRequestVisitor)visitor).VisitRequestGetDevicesInfo(this, param);
        }
    }
}
