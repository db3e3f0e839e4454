/*
 * Exposes one ModBus word from an Adibus UPS as a battery time span. Both constructors pair a
 * one-word ModBus value with a CTimeCounter service value; the XML one runs after the base has
 * read the addressing attributes.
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
    public class UPSValueAdibusBatteryTime : UPSValueAdibus
    {
        public UPSValueAdibusBatteryTime()
        {
            m_protoValue = new OneWordModBusValue();
            SetServiceValue(new CTimeCounter(), null);
        }
          public UPSValueAdibusBatteryTime(XElement xml_node_param):base(xml_node_param)
        {
            m_protoValue = new OneWordModBusValue();
            SetServiceValue(new CTimeCounter(), null);
        }

        /// <summary>
        /// Treats the word as hundredths of an hour, so a reading of 150 becomes 1.5 hours, that is
        /// 90 minutes.
        /// </summary>
        protected override void UpdateServiceValue(Object cacheParam = null)
        {
            (GetOrCreateServiceValue(cacheParam, typeof(CTimeCounter))  as CTimeCounter).TimeSpanValue = TimeSpan.FromHours((m_protoValue as OneWordModBusValue).SingleValue / 100.0);
        }
    }
}
