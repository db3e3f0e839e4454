/*
 * Contract naming the local server and its site; both strings start empty rather than null.
 */
using System.Runtime.Serialization;

namespace Ixvetia.DataLogger.ServiceMQTT.Model
{
    [DataContract]
    public class LocalServer
    {
        public LocalServer()
        {
            this.Name = string.Empty;
            this.SiteName = string.Empty;
        }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string SiteName { get; set; }
    }
}
