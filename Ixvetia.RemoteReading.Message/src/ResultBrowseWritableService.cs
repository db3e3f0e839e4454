/*
 * Reply that carries the writable service names found for a device. It is dispatched through
 * IDeviceServiceResultVisitor, the result-side visitor, rather than the request-side one.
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
    public class ResultBrowseWritableService : ResultMessage
    {
        public ResultBrowseWritableService()
            : base()
        {
            // Starting with an empty list lets code that builds a reply call Add right away, and
            // lets ToString run before any name is added.
            this.ServicesName = new List<string>();
        }

        #region Properties

        [DataMember()]
        public string DeviceID { get; set; }

        [DataMember()]
        public IList<string> ServicesName { get; set; }

        #endregion

        #region Methods

        public override string ToString()
        {
            // The names are copied with ToList and passed to the ToString("-") extension. Its
            // output goes inside the brackets after the device.
            return String.Format("{0}::Device={1}::ServicesName=[{2}]", base.ToString(), DeviceID, this.ServicesName.ToList().ToString("-"));
        }

        #endregion

        #region IMessage

        public override System.Object Accept(IMessageVisitor visitor, System.Object param)
        {
            // The cast here targets IDeviceServiceResultVisitor. Passing a request-side visitor
            // that lacks this interface throws InvalidCastException.
            return ((IDeviceServiceResultVisitor)visitor).VisitResultBrowseWritableService(this, param);
        }

        private string ToString(IDictionary<string, IList<string>> dictionary)
        {
            string res = String.Empty;
            if (dictionary != null)
            {
                res = dictionary.Select(keyValue => String.Format("{0}=({1})", keyValue.Key, keyValue.Value.ToList().ToString("-"))).ToList().ToString("-");
            }
            return res;
        }

        #endregion
    }
}
