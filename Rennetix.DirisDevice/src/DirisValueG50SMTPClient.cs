/*
 * SMTP client section of the G50 communication configuration. The constructor only installs a
 * CSectionContentSMTPClientG50 as the service value.
 */
using System.Xml.Linq;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;

namespace Rennetix.DirisDevice
{
    public class DirisValueG50SMTPClient : DirisValueG50CommunicationConfiguration
    {
        public DirisValueG50SMTPClient(XElement xml_node_param) : base(xml_node_param)
        {
            m_serviceValue = new CSectionContentSMTPClientG50();
        }
    }
}
