/*
 * Exposes one ModBus word from an Adibus UPS as a voltage. Both constructors pair a one-word
 * ModBus value with a CU service value; the XML one runs after the base has read the addressing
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
    public class UPSValueAdibusVoltage : UPSValueAdibus
    {
        public UPSValueAdibusVoltage(XElement xml_node_param)
            : base(xml_node_param)
        {
            m_protoValue = new OneWordModBusValue();
            SetServiceValue(new CU(), null);
        }
        public UPSValueAdibusVoltage()
        {
            m_protoValue = new OneWordModBusValue();
            SetServiceValue(new CU(), null);
        }

        /// <summary>
        /// Multiplies the raw word by 1000, so a reading of 230 becomes 230000 MilliVolts.
        /// </summary>
        protected override void UpdateServiceValue(Object cacheParam = null)
        {
            ((GetOrCreateServiceValue(cacheParam, typeof(CU))) as CU).MilliVolts = (m_protoValue as OneWordModBusValue).SingleValue * 1000;
        }
    }
}
