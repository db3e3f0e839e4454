/*
 * Asks a device to change how often given services refresh. ServicesNameRefreshRate maps each
 * service name to the time between refreshes, so {"A": 00:00:30} asks service A to refresh every
 * thirty seconds. Being a dictionary, it can hold each service only once. Accept dispatches the
 * message to VisitRequestUpdateServiceRefreshRate.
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
    public class RequestUpdateServiceRefreshRate : RequestMessage
    {
        public RequestUpdateServiceRefreshRate() { }

        public RequestUpdateServiceRefreshRate(ClientDto client)
            : base(client)
        { }

        #region Properties

        /// <summary>
        /// Numéro de device concerné
        /// </summary>
        [DataMember()]
        public string DeviceID { get; set; }

        /// <summary>
        /// nom des services a rafraichir avec le nouveau temps entre chaque rafraichissement
        /// </summary>
        [DataMember()]
        public IDictionary<string, TimeSpan> ServicesNameRefreshRate { get; set; }

        #endregion

        #region Methods

        public override string ToString()
        {
            // ToList turns the dictionary into a list of key/value pairs, so the same list
            // extension used for name lists can format it inside the brackets.
            return String.Format("{0}::Device={1}::ServicesName=[{2}]", base.ToString(), DeviceID, this.ServicesNameRefreshRate.ToList().ToString("-"));
        }

        #endregion

        #region IMessage

        public override System.Object Accept(IMessageVisitor visitor, System.Object param)
        {
            // The cast throws InvalidCastException for a visitor that is not an
            // IDeviceServiceRequestVisitor.
            return ((IDeviceServiceRequestVisitor)visitor).VisitRequestUpdateServiceRefreshRate(this, param);
        }

        #endregion
    }
}
