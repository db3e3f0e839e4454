/*
 * Reply that reports, per service name, the refresh interval for a device. It is dispatched
 * through IDeviceServiceResultVisitor.VisitResultUpdateServiceRefreshRate.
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
    public class ResultUpdateServiceRefreshRate : ResultMessage
    {
        public ResultUpdateServiceRefreshRate()
            : base()
        {
            // An empty dictionary lets code that builds the reply add entries directly and lets
            // ToString run on a new instance.
            this.ServicesNameRefreshRate = new Dictionary<string, TimeSpan>();
        }

        #region Properties

        [DataMember()]
        public string DeviceID { get; set; }

        [DataMember()]
        public IDictionary<string, TimeSpan> ServicesNameRefreshRate { get; set; }

        #endregion

        #region Methods

        public override string ToString()
        {
            // The dictionary is turned into a list of key/value pairs with ToList before the list
            // extension formats it.
            return String.Format("{0}::Device={1}::ServicesName=[{2}]", base.ToString(), DeviceID, this.ServicesNameRefreshRate.ToList().ToString("-"));
        }

        #endregion

        #region IMessage

        public override System.Object Accept(IMessageVisitor visitor, System.Object param)
        {
            // The cast throws InvalidCastException unless the visitor implements
            // IDeviceServiceResultVisitor.
            return ((IDeviceServiceResultVisitor)visitor).VisitResultUpdateServiceRefreshRate(this, param);
        }
        #endregion
    }
}
