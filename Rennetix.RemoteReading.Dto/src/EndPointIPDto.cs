/*
 * Network endpoint given as an address string and a port number, neither checked here.
 */
using System.Runtime.Serialization;

namespace Rennetix.RemoteReading.Dto
{
    [DataContract]
    public class EndPointIPDto : EndPointDto
    {
        [DataMember]
        public string Address
        {
            get;
            set;
        }

        [DataMember]
        public int Port
        {
            get;
            set;
        }

        public override string ToString()
        {
            return string.Format("Address={0}::Port={1}", Address, Port);
        }
    }
}
