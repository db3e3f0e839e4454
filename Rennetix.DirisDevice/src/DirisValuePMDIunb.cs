using System.Xml.Linq;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using log4net;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Current unbalance as a percentage, stored in hundredths of a percent. A raw value of 1234
    /// gives 12.34.
    /// </summary>
    public class DirisValuePMDIunb : DirisValuePMDMetrology
    {
        public DirisValuePMDIunb()
        {
            // instance of protocol value object
            m_protoValue = new OneWordModBusValue();

            // instance of service value object and init to 0
            SetServiceValue(new CPercentage());
        }

        public DirisValuePMDIunb(XElement xml_node_param)
            : base(xml_node_param)
        {
            // instance of protocol value object
            m_protoValue = new OneWordModBusValue();

            // instance of service value object and init to 0
            SetServiceValue(new CPercentage());
        }

        protected override void UpdateServiceValue(object cacheParam = null)
        {
            (GetOrCreateServiceValue(cacheParam, typeof(CPercentage)) as CPercentage).Percentage = (m_protoValue as OneWordModBusValue).SingleValue / 100.0d;
        }
    }
}
