/*
 * Lists the configuration sections available on this meter by passing the fixed device type name
 * to the base class's shared routine. The param argument is not used.
 */
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    public class DirisValueDirisMeterA60RAvailableCfgSections : DirisValueA60AvailableCfgSections
    {
        private const string DEVICE_TYPE_NAME = "Diris A60R";

        public DirisValueDirisMeterA60RAvailableCfgSections(XElement xml_node_param) : base(xml_node_param)
        {

        }
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            return ReadServiceForcedNewDirisDevices(s_dev_name, DEVICE_TYPE_NAME);
        }
    }
}
