/*
 * Reactive-power history: wraps each decoded value in a CQ.
 */
using System.Xml.Linq;
using Rennetix.Services;

namespace Rennetix.DirisDevice
{
    public class DirisValueQHistoryPMD : DirisValuePowerHistoryPMD
    {
        public DirisValueQHistoryPMD(XElement xml_node_param)
            : base(xml_node_param)
        {

        }

        protected override IPower CreatePowerValue(double powerValue)
        {
            // The scaled history value is stored in the var member.
            IPower power = new CQ();
            (power as CQ).var = powerValue;
            return power;
        }
    }
}
