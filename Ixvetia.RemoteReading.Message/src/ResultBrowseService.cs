/*
 * Reply message for one device that groups service names under string keys as a data member,
 * flattens that dictionary into log text through the private helper, and passes itself to the
 * device-service result visitor.
 */
using System.Linq;
using Ixvetia.Common.Misc.Extensions;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Ixvetia.RemoteReading.Message
{
    [DataContract]
    public class ResultBrowseService : ResultMessage
    {
        public ResultBrowseService()
        {
            this.ServicesName = new Dictionary<string, IList<string>>();
        }

        [DataMember]
        public string DeviceID { get; set; }

        [DataMember]
        public IDictionary<string, IList<string>> ServicesName { get; set; }

        public override string ToString()
        {
            return string.Format("{0}::Device={1}::ServicesName=[{2}]", base.ToString(), DeviceID, ToString(ServicesName));
        }

        public override object Accept(IMessageVisitor visitor, object param)
        {
            // The visitor must implement IDeviceServiceResultVisitor, or this cast throws
            // InvalidCastException.
            return ((IDeviceServiceResultVisitor)visitor).VisitResultBrowseService(this, param);
        }

        private string ToString(IDictionary<string, IList<string>> dictionary)
        {
            string result = string.Empty;
            // A null dictionary yields an empty string, so ToString still builds its text, but
            // each value list must be non-null because ToList throws ArgumentNullException on
            // null.
            if (dictionary != null)
            {
                // Each entry becomes "key=(values)", where both the value list and the entry list
                // are passed to the extension ToString with "-" as its argument.
                result = dictionary.Select(keyValue => string.Format("{0}=({1})", keyValue.Key, keyValue.Value.ToList().ToString("-"))).ToList().ToString("-");
            }
            return result;
        }
    }
}
