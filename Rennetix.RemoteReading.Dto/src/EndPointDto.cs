/*
 * Abstract, member-less base under which IP and serial endpoint settings are carried.
 */
using System.Runtime.Serialization;

namespace Rennetix.RemoteReading.Dto
{
    [DataContract]
    public abstract class EndPointDto
    {
    }
}
