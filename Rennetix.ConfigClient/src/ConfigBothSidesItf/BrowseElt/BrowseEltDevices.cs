using System.Runtime.Serialization;
using System.Collections.Generic;

namespace Rennetix.ConfigBothSidesItf.BrowseElt
{
    /// <summary>
    /// Finds the devices whose ids are given.
    /// </summary>
    [DataContract]
    public class BrowseEltDevices : BrowseEltBase
    {
        [DataMember]
        public IEnumerable<string> DevicesId { get; set; }
    }
}
