/*
 * Exposes one ModBus word from an Adibus UPS as battery temperature. Both constructors pair a
 * one-word ModBus value with a CTemprature service value; the XML one runs after the base has read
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
    public class UPSValueAdibusBatteryTemprature : UPSValueAdibus
    {
        public UPSValueAdibusBatteryTemprature()
        {
            m_protoValue = new OneWordModBusValue();
            SetServiceValue(new CTemprature(), null);
        }
        public UPSValueAdibusBatteryTemprature(XElement xml_node_param):base(xml_node_param)
        {
            m_protoValue = new OneWordModBusValue();
            SetServiceValue(new CTemprature(), null);
        }

        /// <summary>
        /// Copies the raw word without scaling, so a reading of 25 becomes 25 degrees centigrade.
        /// </summary>
        protected override void UpdateServiceValue(Object cacheParam = null)
        {
            ((GetOrCreateServiceValue(cacheParam, typeof(CTemprature))) as CTemprature).DegreeCentiGrade = (m_protoValue as OneWordModBusValue).SingleValue;
        }
    }
}
