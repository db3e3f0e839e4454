/*
 * Converts one ModBus word from a JBus UPS into a frequency in a CFreq, written straight into the
 * service value created in the constructor.
 */
using Rennetix.DCSDataAccessLayer.Model;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;

namespace Rennetix.UPSDevice
{
    /// <summary>
    /// Implémentation spécifique d'une DeviceValue pour UPS
    /// </summary>
    public class UPSValueJbusPFrequency : Rennetix.Device.DeviceValue
    {
        public UPSValueJbusPFrequency()
        {
            m_protoValue = new OneWordModBusValue();
            m_serviceValue = new CFreq();
        }
        /// <summary>
        /// Divides the word by 10, so 500 becomes 50.0 Hz.
        /// </summary>
        protected override void UpdateServiceValue(Object cacheParam = null)
        {
            (m_serviceValue as CFreq).Hz = (m_protoValue as OneWordModBusValue).SingleValue / 10.0;
        }
    }
}
