/*
 * Request listing the ids of the devices a client wants to attach to, handled by a
 * device-management visitor.
 */
namespace Ixvetia.RemoteReading.Message
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;
    using Ixvetia.Common.Misc.Extensions;
    using Ixvetia.RemoteReading.Dto;

    /// <summary>
    /// Class for the request of attach to device
    /// </summary>
    [DataContract]
    public class RequestAttachToDevice : RequestMessage
    {
        /// <summary>
        /// Chains to the two-argument constructor with null ids, so DevicesID stays null when this
        /// constructor is used.
        /// </summary>
        public RequestAttachToDevice()
            : this(null, null)
        {
        }

        public RequestAttachToDevice(ClientDto client)
            : this(client, null)
        {
            // Runs after the chained constructor has stored null, and replaces it with an empty
            // list so callers can add ids directly.
            this.DevicesID = new List<string>();
        }

        public RequestAttachToDevice(ClientDto client, List<string> devicesID)
            : base(client)
        {
            this.DevicesID = devicesID;
        }

        /// <summary>
        /// Gets or sets the device id
        /// </summary>
        [DataMember]
        public List<string> DevicesID { get; set; }

        public override string ToString()
        {
            // The lambda selects the list's Count, so the log shows how many ids are in the
            // request rather than the ids themselves.
            return string.Format("{0}::DeviceID={1}",
                base.ToString(),
                this.DevicesID.MaybeValue(list => list.Count));
        }

        public override object Accept(IMessageVisitor visitor, object param)
        {
            return ((IDeviceManagementRequestVisitor)visitor).VisitRequestAttachToDevice(this, param);
        }
    }
}
