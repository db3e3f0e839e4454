/*
 * Turns a one-word current register into a CI value in milliamps; both constructors set up the
 * same raw and service values.
 */
using System.Xml.Linq;
using Rennetix.ProtocolModBus;
using Rennetix.Device;
using Rennetix.Services;
using Rennetix.Protocol;


namespace Rennetix.DirisDevice
{
    public class DirisValuePMDINominal : DirisValuePMDMetrology
    {
        public DirisValuePMDINominal() 
        {
            m_protoValue = new OneWordModBusValue();
            this.SetServiceValue(new CI(), null);
        }

        public DirisValuePMDINominal(XElement xml_node_param)
            : base(xml_node_param)
        {
            m_protoValue = new OneWordModBusValue();
            this.SetServiceValue(new CI(), null);
        }

        protected override void UpdateServiceValue(object cacheParam = null)
        {
            CI I = GetOrCreateServiceValue(cacheParam, typeof(CI)) as CI;
            // The register value is multiplied by 1000, so a reading of 5 gives 5000 mA.
            I.MilliAmps = (double)(((m_protoValue as OneWordModBusValue).SingleValue) * 1000);
        }
    }
}
