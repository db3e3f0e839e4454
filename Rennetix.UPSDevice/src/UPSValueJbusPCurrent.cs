/*
 * Converts one ModBus word from a JBus UPS into a current in a CI, written straight into the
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
    public class UPSValueJbusPCurrent : Rennetix.Device.DeviceValue
    {
        public UPSValueJbusPCurrent()
        {
            m_protoValue = new OneWordModBusValue();
            m_serviceValue = new CI();
        }
        /// <summary>
        /// Multiplies the word by 1000, so 5 becomes 5000 MilliAmps.
        /// </summary>
        protected override void UpdateServiceValue(Object cacheParam = null)
        {
            (m_serviceValue as CI).MilliAmps = (m_protoValue as OneWordModBusValue).SingleValue * 1000;
        }
    }
}
