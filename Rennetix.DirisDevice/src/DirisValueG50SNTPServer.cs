/*
 * SNTP server section of the G50 communication configuration. The constructor only installs a
 * CSectionContentSNTPServerG50 as the service value.
 */
using System.Xml.Linq;
using Rennetix.Protocol;
using Rennetix.Services;
using Rennetix.ProtocolModBus;

namespace Rennetix.DirisDevice
{
    public class DirisValueG50SNTPServer : DirisValueG50CommunicationConfiguration
    {
        public DirisValueG50SNTPServer(XElement xml_node_param) : base(xml_node_param)
        {
            m_serviceValue = new CSectionContentSNTPServerG50();
        }
    }
}
