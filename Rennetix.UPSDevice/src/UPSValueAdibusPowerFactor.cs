/*
 * Exposes one ModBus word from an Adibus UPS as a power factor. Both constructors pair a one-word
 * ModBus value with a CpF service value; the XML one runs after the base has read the addressing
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
    public class UPSValueAdibusPowerFactor : UPSValueAdibus
    {
        public UPSValueAdibusPowerFactor()
        {
            m_protoValue = new OneWordModBusValue();
            SetServiceValue(new CpF(), null);
        }
        public UPSValueAdibusPowerFactor(XElement xml_node_param):base(xml_node_param)
        {
            m_protoValue = new OneWordModBusValue();
            SetServiceValue(new CpF(), null);
        }

        /// <summary>
        /// Copies the raw word into CosPhi without any scaling.
        /// </summary>
        protected override void UpdateServiceValue(Object cacheParam = null)
        {
            ((GetOrCreateServiceValue(cacheParam, typeof(CpF))) as CpF).CosPhi = (m_protoValue as OneWordModBusValue).SingleValue;
        }
    }
}
