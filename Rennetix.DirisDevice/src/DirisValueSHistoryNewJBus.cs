/*
 * Wraps each decoded value of the new JBus power history in a CS, stored in its va property;
 * reading and decoding come from DirisValuePowerHistoryNewJBus.
 */
using Rennetix.Services;
using Rennetix.ProtocolModBus;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    public class DirisValueSHistoryNewJBus : DirisValuePowerHistoryNewJBus
    {
        public DirisValueSHistoryNewJBus(XElement xml_node_param):
            base(xml_node_param)
        {
        }

        protected override IPower CreatePowerValue(double powerValue)
        {
            IPower cv = new CS();
            (cv as CS).va = powerValue;
            return cv;
        }
    }
}
