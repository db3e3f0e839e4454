/*
 * Wraps each decoded value of the new JBus power history in a CQ, stored in its var property;
 * reading and decoding come from DirisValuePowerHistoryNewJBus.
 */
using Rennetix.Services;
using Rennetix.ProtocolModBus;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    public class DirisValueQHistoryNewJBus : DirisValuePowerHistoryNewJBus
    {
        public DirisValueQHistoryNewJBus(XElement xml_node_param):
            base(xml_node_param)
        {
        }

        protected override IPower CreatePowerValue(double powerValue)
        {
            IPower cv = new CQ();
            (cv as CQ).var = powerValue;
            return cv;
        }
    }
}
