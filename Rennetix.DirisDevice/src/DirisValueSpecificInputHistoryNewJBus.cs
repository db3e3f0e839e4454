using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System.Xml.Linq;
using log4net;

namespace Rennetix.DirisDevice
{
    public class DirisValueSpecificInputHistoryNewJBus : DirisValueInputHistoryNewJBus
    {

        public DirisValueSpecificInputHistoryNewJBus(XElement xml_node_param) :
            base(xml_node_param)
        {
        }

        /// <summary>
        /// Since this history has specific type of meter value creating this meter value over here
        /// </summary>
        /// <param name="meterValue"></param>
        /// <param name="unitType"></param>
        /// <returns></returns>
        protected override IMeterValue CreateMeterValue(double meterValue, UNIT_TYPE unitType)
        {
            IMeterValue instMeterValue = new CMeterValue();
            (instMeterValue as CMeterValue).MeterType = unitType;
            (instMeterValue as CMeterValue).MeterValue = meterValue;
            return instMeterValue;
        }
    }

}
