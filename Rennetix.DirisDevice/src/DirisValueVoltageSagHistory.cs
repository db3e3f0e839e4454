/*
 * A voltage-sag history that passes its XML straight to the shared sag/swell history base. It only
 * supplies CVoltageSagEvent instances through CreateVoltageSagSwellEvent.
 */
using Rennetix.Device;
using Rennetix.Manager;
using Rennetix.ProtocolModBus;
using Rennetix.Protocol;
using System.Xml.Linq;
using Rennetix.Services;

namespace Rennetix.DirisDevice
{
    public class DirisValueVoltageSagHistory : DirisValueVoltageSagSwellHistory
    {
        public DirisValueVoltageSagHistory(XElement xml_node_param) : base(xml_node_param)
        {

        }
        protected override CVoltageSagSwellEvent CreateVoltageSagSwellEvent()
        {
            return new CVoltageSagEvent();

        }
    }
}
