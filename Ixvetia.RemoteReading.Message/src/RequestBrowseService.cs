/*
 * Describes a request to browse named services on one device, carried as a data contract. Accept
 * routes it to VisitRequestBrowseService on the visitor.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Ixvetia.RemoteReading.Dto;
using System.Linq;
using Ixvetia.Common.Misc.Extensions;

namespace Ixvetia.RemoteReading.Message
{
    [DataContract()]
    public class RequestBrowseService : RequestMessage
    {
        /// <summary>
        /// Leaves DeviceID and ServicesName null; callers fill them through the properties.
        /// </summary>
        public RequestBrowseService() { }

        public RequestBrowseService(ClientDto client)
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
            // ServicesName is copied with ToList and passed to the ToString("-") list extension.
            // Its output goes between the brackets, after the base text and the device.
            return String.Format("{0}::Device={1}::ServicesName=[{2}]", base.ToString(), DeviceID, this.ServicesName.ToList().ToString("-"));
        }

        #endregion

        #region IMessage

        public override System.Object Accept(IMessageVisitor visitor, System.Object param)
        {
            // The explicit cast throws InvalidCastException when the visitor does not implement
            // IDeviceServiceRequestVisitor.
            return ((IDeviceServiceRequestVisitor)visitor).VisitRequestBrowseService(this, param);
        }

        #endregion
    }
}
