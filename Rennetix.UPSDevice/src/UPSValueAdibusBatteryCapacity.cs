/*
 * Exposes one ModBus word from an Adibus UPS as battery capacity. Both constructors pair a
 * one-word ModBus value with a CAh service value; the XML one runs after the base has read the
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
    public class UPSValueAdibusBatteryCapacity: UPSValueAdibus
    {
        public UPSValueAdibusBatteryCapacity()
        {
            m_protoValue = new OneWordModBusValue();
            SetServiceValue(new CAh(), null);
        }
         public UPSValueAdibusBatteryCapacity(XElement xml_node_param):base(xml_node_param)
        {
             m_protoValue = new OneWordModBusValue();
             SetServiceValue(new CAh(), null);
        }

        /// <summary>
        /// Copies the raw word without scaling, so a reading of 40 becomes 40 Ah.
        /// </summary>
        protected override void UpdateServiceValue(Object cacheParam = null)
        {
            ((GetOrCreateServiceValue(cacheParam, typeof(CAh))) as CAh).Ah = (m_protoValue as OneWordModBusValue).SingleValue;
        }
    }
}
