/*
 * Exposes one ModBus word from an Adibus UPS as apparent power. Both constructors pair a one-word
 * ModBus value with a CS service value; the XML one runs after the base has read the addressing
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
    public class UPSValueAdibusApparentPower : UPSValueAdibus
    {
        public UPSValueAdibusApparentPower()
        {
            m_protoValue = new OneWordModBusValue();
            SetServiceValue(new CS(), null);
        }
        public UPSValueAdibusApparentPower(XElement xml_node_param):base(xml_node_param)
        {
            m_protoValue = new OneWordModBusValue();
            SetServiceValue(new CS(), null);
        }

        /// <summary>
        /// Multiplies the raw word by 1000, so a reading of 12 is stored as 12000 va.
        /// </summary>
        protected override void UpdateServiceValue(Object cacheParam = null)
        {
            ((GetOrCreateServiceValue(cacheParam, typeof(CS))) as CS).va = (m_protoValue as OneWordModBusValue).SingleValue * 1000;
        }
    }
}
