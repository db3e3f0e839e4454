/*
 * Exposes one ModBus word from an Adibus UPS as a crest factor. Both constructors pair a one-word
 * ModBus value with a CCrestFactor service value; the XML one runs after the base has read the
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
    public class UPSValueAdibusCrestFactor : UPSValueAdibus
    {
        public UPSValueAdibusCrestFactor()
        {
            m_protoValue = new OneWordModBusValue();
            SetServiceValue(new CCrestFactor(), null);
        }
        public UPSValueAdibusCrestFactor(XElement xml_node_param):base(xml_node_param)
        {
            m_protoValue = new OneWordModBusValue();
            SetServiceValue(new CCrestFactor(), null);
        }

        /// <summary>
        /// Copies the raw word without scaling, so a reading of 3 is stored as 3.
        /// </summary>
        protected override void UpdateServiceValue(Object cacheParam = null)
        {
            ((GetOrCreateServiceValue(cacheParam, typeof(CCrestFactor))) as CCrestFactor).CrestFactor = (m_protoValue as OneWordModBusValue).SingleValue;
        }
    }
}
