/*
 * Exposes one ModBus word from an Adibus UPS as a frequency sent in tenths. Both constructors pair
 * a one-word ModBus value with a CFreq service value; the XML one runs after the base has read the
 * addressing attributes.
 */
using Rennetix.DCSDataAccessLayer.Model;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;
using System.Xml.Linq;

namespace Rennetix.UPSDevice
{
    /// <summary>
    /// Implémentation spécifique d'une DeviceValue pour UPS
    /// </summary>
    public class UPSValueAdibusFrequencybyTen : UPSValueAdibus
    {
        public UPSValueAdibusFrequencybyTen()
        {
            m_protoValue = new OneWordModBusValue();
            SetServiceValue(new CFreq(), null);
        }
        public UPSValueAdibusFrequencybyTen(XElement xml_node_param):base(xml_node_param)
        {
            m_protoValue = new OneWordModBusValue();
            SetServiceValue(new CFreq(), null);
        }

        /// <summary>
        /// Divides the raw word by 10, so a reading of 499 becomes 49.9 Hz.
        /// </summary>
        protected override void UpdateServiceValue(Object cacheParam = null)
        {
            ((GetOrCreateServiceValue(cacheParam, typeof(CFreq))) as CFreq).Hz = (m_protoValue as OneWordModBusValue).SingleValue / 10.0;
        }
    }
}
