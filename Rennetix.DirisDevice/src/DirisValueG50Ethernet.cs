/*
 * Ethernet section of the G50 communication configuration. The constructor only installs a
 * CSectionContentEthernetG50 as the service value.
 */
using System.Xml.Linq;
using Rennetix.Services;

namespace Rennetix.DirisDevice
{
    public class DirisValueG50Ethernet : DirisValueG50CommunicationConfiguration
    {
        public DirisValueG50Ethernet(XElement xml_node_param) : base(xml_node_param)
        {
            m_serviceValue = new CSectionContentEthernetG50();
        }
    }
}
