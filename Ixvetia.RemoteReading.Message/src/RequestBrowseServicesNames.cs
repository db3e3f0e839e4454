/*
 * Carries a request to list service names for one device as a data contract. Accept dispatches it
 * to VisitRequestBrowseServicesNames.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Ixvetia.RemoteReading.Dto;

namespace Ixvetia.RemoteReading.Message
{
    [DataContract()]
    public class RequestBrowseServicesNames : RequestMessage
    {
        public RequestBrowseServicesNames() { }

        public RequestBrowseServicesNames(ClientDto client)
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
            // Only the base text and DeviceID are printed. ServicesName is serialized but left out
            // of this line, so its content does not affect the result here.
            return String.Format("{0}::Device={1}", base.ToString(), DeviceID);
        }

        #endregion

        #region IMessage

        public override System.Object Accept(IMessageVisitor visitor, System.Object param)
        {
            // The cast throws InvalidCastException for any visitor that is not an
            // IDeviceServiceRequestVisitor.
            return ((IDeviceServiceRequestVisitor)visitor).VisitRequestBrowseServicesNames(this, param);
        }

        #endregion
    }
}
