/*
 * Base result whose Success is left out of serialized output when null.
 */
using System.Runtime.Serialization;

namespace Ixvetia.DiscoveryService
{
    [DataContract]
    public class ResultMessage
    {
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public bool? Success { get; set; }
    }
}
