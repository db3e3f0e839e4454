using System.Linq;
using System.Xml.Linq;
using Rennetix.Services.Metrology;
using Rennetix.ProtocolModBus;
using Rennetix.Device;
using Rennetix.Services;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Maps one register to an inrush status: 1 means detected, and any other value means not
    /// detected.
    /// </summary>
    public class DirisValuePMDEN50160InrushStatus : DirisValuePMDMetrology
    {
        /// <summary>
        /// Constructor call without the configuration file
        /// </summary>
        public DirisValuePMDEN50160InrushStatus()
        {
            //Set the Proto value and Service value with default values
            this.m_protoValue = new OneWordModBusValue();
            this.SetServiceValue(new CEN50160InrushStatus(), null);
        }

        /// <summary>
        /// Constructor call with the configuration values
        /// </summary>
        /// <param name="xml_node_param"></param>
        public DirisValuePMDEN50160InrushStatus(System.Xml.Linq.XElement xml_node_param)
            : base(xml_node_param)
        {
            //Set the Proto value and Service value with default values
            this.m_protoValue = new OneWordModBusValue();
            this.SetServiceValue(new CEN50160InrushStatus(), null);
        }

        //Updates the service value from the proto value
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            if ((int)(this.m_protoValue as OneWordModBusValue).SingleValue == 1)
                (this.GetOrCreateServiceValue(cacheParam, typeof(CEN50160InrushStatus)) as CEN50160InrushStatus).EN50160InrushStatus = Services.EN50160InrushStatus.Detected;
            else
                (this.GetOrCreateServiceValue(cacheParam, typeof(CEN50160InrushStatus)) as CEN50160InrushStatus).EN50160InrushStatus = Services.EN50160InrushStatus.NotDetected;
        }
    }
}
