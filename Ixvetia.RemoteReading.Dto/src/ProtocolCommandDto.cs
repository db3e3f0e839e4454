/*
 * Adds no members; it carries only what ProtocolDto defines, under its own contract type.
 */
using System.Runtime.Serialization;

namespace Ixvetia.RemoteReading.Dto
{
    [DataContract]
    public class ProtocolCommandDto : ProtocolDto
    {
        public ProtocolCommandDto()
        {
        }
    }

}
