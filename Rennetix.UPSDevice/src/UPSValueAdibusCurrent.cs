/*
 * Exposes one ModBus word from an Adibus UPS as a current. Both constructors pair a one-word
 * ModBus value with a CI service value; the XML one runs after the base has read the addressing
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
    public class UPSValueAdibusCurrent : UPSValueAdibus
    {
        public UPSValueAdibusCurrent()
        {
            m_protoValue = new OneWordModBusValue();
            SetServiceValue(new CI(), null);
        }
        public UPSValueAdibusCurrent(XElement xml_node_param):base(xml_node_param)
        {
            m_protoValue = new OneWordModBusValue();
            SetServiceValue(new CI(), null);
        }

        /// <summary>
        /// Multiplies the raw word by 1000, so a reading of 5 becomes 5000 MilliAmps.
        /// </summary>
        protected override void UpdateServiceValue(Object cacheParam = null)
        {
            ((GetOrCreateServiceValue(cacheParam, typeof(CI))) as CI).MilliAmps = (m_protoValue as OneWordModBusValue).SingleValue * 1000;
        }
    }
}
