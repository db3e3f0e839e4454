/*
 * Exposes one ModBus word from an Adibus UPS as active power. Both constructors pair a one-word
 * ModBus value with a CP service value; the XML one runs after the base has read the addressing
 * attributes.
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
    public class UPSValueAdibusActivePower: UPSValueAdibus
    {
        public UPSValueAdibusActivePower()
        {
            m_protoValue = new OneWordModBusValue();
            SetServiceValue(new CP(), null);
        }
        public UPSValueAdibusActivePower(XElement xml_node_param):base(xml_node_param)
        {
            m_protoValue = new OneWordModBusValue();
            SetServiceValue(new CP(), null);
        }

        /// <summary>
        /// Multiplies the raw word by 1000, so a reading of 12 is stored as 12000 Watts.
        /// </summary>
        protected override void UpdateServiceValue(Object cacheParam = null)
        {
            ((GetOrCreateServiceValue(cacheParam, typeof(CP))) as CP).Watts = (m_protoValue as OneWordModBusValue).SingleValue * 1000;
        }
    }
}
