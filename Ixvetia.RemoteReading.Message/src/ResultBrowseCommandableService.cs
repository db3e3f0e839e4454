/*
 * Reply message for one device that carries a flat list of service names as a data member, formats
 * the device and names onto the base message text for logging, and passes itself to the
 * device-service result visitor.
 */
using System.Linq;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Ixvetia.Common.Misc.Extensions;

namespace Ixvetia.RemoteReading.Message
{
    [DataContract]
    public class ResultBrowseCommandableService : ResultMessage
    {
        /// <summary>
        /// The name list starts empty so that ToString can call ToList on it without a null check.
        /// </summary>
        public ResultBrowseCommandableService()
        {
            this.ServicesName = new List<string>();
        }

        [DataMember]
        public string DeviceID { get; set; }

        [DataMember]
        public IList<string> ServicesName { get; set; }

        public override string ToString()
        {
            return string.Format("{0}::Device={1}::ServicesName=[{2}]", base.ToString(), DeviceID, ServicesName.ToList().ToString("-"));
        }

        /// <summary>
        /// Double dispatch: the visitor must implement IDeviceServiceResultVisitor, or the cast
        /// throws InvalidCastException.
        /// </summary>
        public override object Accept(IMessageVisitor visitor, object param)
        {
            return ((IDeviceServiceResultVisitor)visitor).VisitResultBrowseCommandableService(this, param);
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
