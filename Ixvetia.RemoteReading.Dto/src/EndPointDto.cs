/*
 * Serves as the empty serializable base for the IP and serial endpoint descriptions.
 */
using System.Runtime.Serialization;

namespace Ixvetia.RemoteReading.Dto
{
    [DataContract]
    public class EndPointDto : BaseDto
    {
        public EndPointDto()
        {
        }
    }
}
