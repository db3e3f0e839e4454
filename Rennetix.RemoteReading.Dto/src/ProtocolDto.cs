/*
 * Abstract, member-less base under which protocol-specific device settings are carried.
 */
using System.Runtime.Serialization;

namespace Rennetix.RemoteReading.Dto
{
    [DataContract]
    public abstract class ProtocolDto
    {
    }
}
