/*
 * Data contract base holding only the type of a remote server.
 */
using Ixvetia.EnergyServer.Model;
using System.Runtime.Serialization;

namespace Ixvetia.DataLogger.ServiceMQTT.Model
{
    [DataContract]
    public class RemoteServerIdentifier
    {
        [DataMember]
        public RemoteServerType ServerType { get; set; }
    }
}
