/*
 * Active-power history: wraps each decoded value in a CP, stored as Watts.
 */
using System.Xml.Linq;
using Rennetix.Services;

namespace Rennetix.DirisDevice
{
    public class DirisValuePHistoryPMD : DirisValuePowerHistoryPMD
    {
        #region Constructors

        /// <summary>
        /// 
        /// </summary>
        /// <param name="xml_node_param"></param>
        public DirisValuePHistoryPMD(XElement xml_node_param)
            : base(xml_node_param)
        {

        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="powerValue"></param>
        /// <returns></returns>
        protected override IPower CreatePowerValue(double powerValue)
        {
            // The power value from ReadForced has already been scaled by the header rate.
            IPower power = new CP();
            (power as CP).Watts = powerValue;
            return power;
        }
        #endregion
    }
}
