/*
 * Exposes one ModBus word from an Adibus UPS as a crest factor sent in tenths. Both constructors
 * pair a one-word ModBus value with a CCrestFactor service value; the XML one runs after the base
 * has read the addressing attributes.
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
    public class UPSValueAdibusCrestFactorbyTen : UPSValueAdibus
    {
        public UPSValueAdibusCrestFactorbyTen()
        {
            m_protoValue = new OneWordModBusValue();
            SetServiceValue(new CCrestFactor(), null);
        }
        public UPSValueAdibusCrestFactorbyTen(XElement xml_node_param):base(xml_node_param)
        {
            m_protoValue = new OneWordModBusValue();
            SetServiceValue(new CCrestFactor(), null);
        }

        /// <summary>
        /// Divides the raw word by 10, so a reading of 28 becomes 2.8.
        /// </summary>
        protected override void UpdateServiceValue(Object cacheParam = null)
        {
            ((GetOrCreateServiceValue(cacheParam, typeof(CCrestFactor))) as CCrestFactor).CrestFactor = (m_protoValue as OneWordModBusValue).SingleValue / 10.0;
        }
    }
}
