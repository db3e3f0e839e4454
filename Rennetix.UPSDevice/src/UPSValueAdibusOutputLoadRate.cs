/*
 * Exposes one ModBus word from an Adibus UPS as an output load rate. Both constructors pair a
 * one-word ModBus value with a CPercentage service value; the XML one runs after the base has read
 * the addressing attributes.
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
    public class UPSValueAdibusOutputLoadRate : UPSValueAdibus
    {
        public UPSValueAdibusOutputLoadRate()
        {
            m_protoValue = new OneWordModBusValue();
            SetServiceValue(new CPercentage(), null);
        }
        public UPSValueAdibusOutputLoadRate(XElement xml_node_param):base(xml_node_param)
        {
            m_protoValue = new OneWordModBusValue();
            SetServiceValue(new CPercentage(), null);
        }

        /// <summary>
        /// Copies the raw word without scaling, so a reading of 70 is stored as 70 percent.
        /// </summary>
        protected override void UpdateServiceValue(Object cacheParam = null)
        {
            ((GetOrCreateServiceValue(cacheParam, typeof(CPercentage))) as CPercentage).Percentage = (m_protoValue as OneWordModBusValue).SingleValue;
        }
    }
}
