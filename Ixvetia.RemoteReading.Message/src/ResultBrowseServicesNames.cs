/*
 * Reply message carrying a device id and a list of service names as data members, passed to the
 * device-service result visitor; its log text holds only the base text and the device id, not the
 * names.
 */
using System.Linq;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Ixvetia.Common.Misc.Extensions;

namespace Ixvetia.RemoteReading.Message
{
    [DataContract]
    public class ResultBrowseServicesNames : ResultMessage
    {
        /// <summary>
        /// The name list starts empty, so readers get a list rather than null unless a setter
        /// replaces it.
        /// </summary>
        public ResultBrowseServicesNames()
        {
            this.ServicesName = new List<string>();
        }

        [DataMember]
        public string DeviceID { get; set; }

        [DataMember]
        public IList<string> ServicesName { get; set; }

        public override string ToString()
        {
            return string.Format("{0}::Device={1}", base.ToString(), DeviceID);
        }

        public override object Accept(IMessageVisitor visitor, object param)
        {
            // The visitor must implement IDeviceServiceResultVisitor, or the cast throws
            // InvalidCastException.
            return ((IDeviceServiceResultVisitor)visitor).VisitResultBrowseServicesNames(this, param);
        }

        private string ToString(IDictionary<string, IList<string>> dictionary)
        {
            string result = string.Empty;
            if (dictionary != null)
            {
                result = dictionary.Select(keyValue => string.Format("{0}=({1})", keyValue.Key, keyValue.Value.ToList().ToString("-"))).ToList().ToString("-");
            }
            return result;
        }
    }
}
