/*
 * Wraps each decoded value of the new JBus power history in a CP, stored in its Watts property;
 * reading and decoding come from DirisValuePowerHistoryNewJBus.
 */
using Rennetix.Services;
using Rennetix.ProtocolModBus;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    public class DirisValuePHistoryNewJBus : DirisValuePowerHistoryNewJBus
    {
        public DirisValuePHistoryNewJBus(XElement xml_node_param):
            base(xml_node_param)
        {
        }

        protected override IPower CreatePowerValue(double powerValue)
        {
            IPower cv = new CP();
            (cv as CP).Watts = powerValue;
            return cv;
        }
    }
}
