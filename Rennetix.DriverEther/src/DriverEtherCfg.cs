/*
 * Holds the IP address and port of an Ethernet driver and keeps an IPEndPoint built from them up
 * to date, rebuilding it whenever either value is set. The address is stored in the normalized
 * form IPAddress produces, and the pair also yields a driver id and a display string.
 */
using System;
using System.Net;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Rennetix.Driver;

namespace Rennetix.DriverEther
{
    [Serializable]
    [DataContract]
    public class DriverEtherCfg : DriverCfg
    {
        private int m_port = 0;

        /// <summary>
        /// Defaults to the loopback address; IpEndPoint stays null until Port or IpAddress is first
        /// set.
        /// </summary>
        private string m_ipAddress = IPAddress.Loopback.ToString();

        [XmlIgnore]
        private IPEndPoint m_ipEndPoint = null;

        public DriverEtherCfg()
        {
        }

        [DataMember]
        public int Port
        {
            get { return m_port; }
            // The IPEndPoint constructor rejects ports outside 0 to 65535 with
            // ArgumentOutOfRangeException, and m_port has already been stored by then.
            set
            {
                m_port = value;
                // recompute the ipendpoint
                IpEndPoint = new IPEndPoint(IPAddress.Parse(IpAddress), Port);
            }
        }

        [DataMember]
        public string IpAddress
        {
            get { return m_ipAddress; }
            set
            {
                IPAddress ip;

                // An unparsable string is ignored, leaving the previous address and endpoint
                // unchanged.
                if (IPAddress.TryParse(value, out ip))
                {
                    IpEndPoint = new IPEndPoint(ip, Port);

                    m_ipAddress = IpEndPoint.Address.ToString();
                }
            }
        }

        [XmlIgnore]
        public IPEndPoint IpEndPoint
        {
            get { return m_ipEndPoint; }
            private set { m_ipEndPoint = value; }
        }

        public override string GetDriverId()
        {
            return String.Format("{0}-{1}", IpAddress, Port);
        }

        public override string ToString()
        {
            return String.Format("IP={0}::Port={1}",
                                   IpAddress, Port);
        }
    }
}
