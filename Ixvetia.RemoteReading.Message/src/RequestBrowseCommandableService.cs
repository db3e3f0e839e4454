/*
 * A data-contract request message that carries a device identifier and a list of service names.
 * Accept hands it to an IDeviceServiceRequestVisitor's browse-commandable handler, and ToString
 * prints both fields after the base message text.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;
using Ixvetia.Common.Misc.Extensions;
using Ixvetia.RemoteReading.Dto;
using System.Linq;

namespace Ixvetia.RemoteReading.Message
{
    [DataContract]
    public class RequestBrowseCommandableService : RequestMessage
    {
        #region constructor

        public RequestBrowseCommandableService()
        {
        }

        public RequestBrowseCommandableService(ClientDto client)
            : base(client)
        {
        }

        #endregion

        /// <summary>
        /// Check existance of the device
        /// </summary>
        [DataMember]
        public string DeviceID { get; set; }

        [DataMember]
        public IList<string> ServicesName { get; set; }

        public override string ToString()
        {
            return string.Format("{0}::Device={1}::ServicesName=[{2}]", base.ToString(), DeviceID, ServicesName.ToList().ToString("-"));
        }

        public override object Accept(IMessageVisitor visitor, object param)
        {
            // The cast throws InvalidCastException when the visitor passed in does not also
            // implement IDeviceServiceRequestVisitor.
            return ((Ixvetia.RemoteReading.Message.IDeviceServiceRequestVisitor)visitor).VisitRequestBrowseCommandableService(this, param);
        }
    }
}
