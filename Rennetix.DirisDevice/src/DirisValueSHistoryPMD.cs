/*
 * Apparent-power history: wraps each decoded value in a CS, stored through its va member.
 */
using System.Xml.Linq;
using Rennetix.Services;

namespace Rennetix.DirisDevice
{
    public class DirisValueSHistoryPMD : DirisValuePowerHistoryPMD
    {
        #region Constructors

        /// <summary>
        /// 
        /// </summary>
        /// <param name="xml_node_param"></param>
        public DirisValueSHistoryPMD(XElement xml_node_param)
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
            // Receives the value already scaled by the header rate in ReadForced.
            IPower power = new CS();
            (power as CS).va = powerValue;
            return power;
        }
        #endregion
    }
}
