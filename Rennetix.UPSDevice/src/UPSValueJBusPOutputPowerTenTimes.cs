/*
 * Converts one ModBus word from a JBus UPS into output power in a CP, written straight into the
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
    public class UPSValueJBusPOutputPowerTenTimes : Rennetix.Device.DeviceValue
    {
        public UPSValueJBusPOutputPowerTenTimes()
        {
            m_protoValue = new OneWordModBusValue();
            m_serviceValue = new CP();
        }
        /// <summary>
        /// Scales the word by 1000 / 10, so 123 becomes 12300 Watts.
        /// </summary>
        protected override void UpdateServiceValue(Object cacheParam = null)
        {
            (m_serviceValue as CP).Watts = (m_protoValue as OneWordModBusValue).SingleValue * 1000.0 / 10.0;
        }
    }
}
