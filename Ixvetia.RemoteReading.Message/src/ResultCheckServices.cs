/*
 * Holds a device ID and a list of service identifiers in a serializable result message. A private
 * helper renders a dictionary of string lists as text through the list ToString extension with
 * "-".
 */
using Ixvetia.Common.Misc.Extensions;
using Ixvetia.RemoteReading.Dto;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Ixvetia.RemoteReading.Message
{
    [DataContract]
    public class ResultCheckServices : ResultMessage
    {
        #region Constructors

        public ResultCheckServices()
        {
            // Only instances built with new start with an empty list. DataContractSerializer skips
            // constructors when deserializing, so a payload without Services leaves it null.
            Services = new List<ServiceIdentifierDto>();
        }

        #endregion

        #region Properties

        [DataMember]
        public string DeviceID { get; set; }
        [DataMember]
        public List<ServiceIdentifierDto> Services { get; set; }

        #endregion

        #region Methods
        string ToString(IDictionary<string, IList<string>> dictionary)
        {
            string value = string.Empty;
            // A null dictionary gives string.Empty rather than throwing.
            if(dictionary != null)
            {
                value = dictionary
                    .Select(keyValue => string.Format("{0}=({1})", keyValue.Key, keyValue.Value.ToList().ToString("-")))
                    .ToList().ToString("-");
            }
            return value;
        }
        #endregion
    }
}
