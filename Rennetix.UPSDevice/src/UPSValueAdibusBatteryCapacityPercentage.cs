/*
 * Exposes one ModBus word from an Adibus UPS as a battery capacity percentage. Both constructors
 * pair a one-word ModBus value with a CPercentage service value; the XML one runs after the base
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
    public class UPSValueAdibusBatteryCapacityPercentage : UPSValueAdibus
    {
        public UPSValueAdibusBatteryCapacityPercentage()
        {
            m_protoValue = new OneWordModBusValue();
            SetServiceValue(new CPercentage(), null);
        }
        public UPSValueAdibusBatteryCapacityPercentage(XElement xml_node_param):base(xml_node_param)
        {
            m_protoValue = new OneWordModBusValue();
            SetServiceValue(new CPercentage(), null);
        }

        /// <summary>
        /// Copies the raw word without scaling, so a reading of 85 is stored as 85 percent.
        /// </summary>
        protected override void UpdateServiceValue(Object cacheParam = null)
        {
            ((GetOrCreateServiceValue(cacheParam, typeof(CPercentage))) as CPercentage).Percentage = (m_protoValue as OneWordModBusValue).SingleValue;
        }
    }
}
