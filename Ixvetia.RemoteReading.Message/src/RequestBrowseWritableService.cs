/*
 * Models a request to browse the writable services of one device, naming the device and the
 * services to look at. Accept sends it to VisitRequestBrowseWritableService.
 */
using Ixvetia.RemoteReading.Dto;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Ixvetia.Common.Misc.Extensions;

namespace Ixvetia.RemoteReading.Message
{
    [DataContract()]
    public class RequestBrowseWritableService : RequestMessage
    {
        /// <summary>
        /// Leaves both properties null until the caller sets them.
        /// </summary>
        public RequestBrowseWritableService() { }

        public RequestBrowseWritableService(ClientDto client)
            : base(client)
        { }

        #region Properties

        /// <summary>
        /// Numéro de device concerné
        /// </summary>
        [DataMember()]
        public string DeviceID { get; set; }

        /// <summary>
        /// nom des services a lire
        /// </summary>
        [DataMember()]
        public IList<string> ServicesName { get; set; }

        #endregion

        #region Methods

        public override string ToString()
        {
            // The names are copied with ToList and given to the ToString("-") extension. Its text
            // appears inside the brackets after the device.
            return String.Format("{0}::Device={1}::ServicesName=[{2}]", base.ToString(), DeviceID, this.ServicesName.ToList().ToString("-"));
        }

        #endregion

        #region IMessage

        public override System.Object Accept(IMessageVisitor visitor, System.Object param)
        {
            // Casts the visitor to IDeviceServiceRequestVisitor; a visitor of another kind makes
            // the cast throw InvalidCastException.
            return ((IDeviceServiceRequestVisitor)visitor).VisitRequestBrowseWritableService(this, param);
        }

        #endregion
    }
}
