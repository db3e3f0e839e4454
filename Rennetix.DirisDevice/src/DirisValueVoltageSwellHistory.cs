/*
 * A voltage-swell history that passes its XML straight to the shared sag/swell history base. It
 * only supplies CVoltageSwellEvent instances through CreateVoltageSagSwellEvent.
 */
using Rennetix.Device;
using Rennetix.Manager;
using Rennetix.ProtocolModBus;
using Rennetix.Protocol;
using System.Xml.Linq;
using Rennetix.Services;

namespace Rennetix.DirisDevice
{
    public class DirisValueVoltageSwellHistory : DirisValueVoltageSagSwellHistory
    {
        public DirisValueVoltageSwellHistory(XElement xml_node_param) : base(xml_node_param)
        {

        }
        protected override CVoltageSagSwellEvent CreateVoltageSagSwellEvent()
        {
            return new CVoltageSwellEvent();

        }
    }
}
