/*
 * Common base for the G50 RF scan services. It holds the RF command register that subclasses write
 * scan commands to, and offers constructors with and without an XML node.
 */
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    public class DirisValueG50RFScanResults : DirisValueDirisMeterG50Configuration
    {
        protected ushort RF_COMMAND_ADDRESS = 0x9040;
        public DirisValueG50RFScanResults(){ }
        public DirisValueG50RFScanResults(XElement xml_node_param) : base(xml_node_param){ }
    }
}
