/*
 * Converts one ModBus word from a JBus UPS into active power in a CP, written straight into the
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
    public class UPSValueJbusPActivePower : Rennetix.Device.DeviceValue
    {
        public UPSValueJbusPActivePower()
        {
            m_protoValue = new OneWordModBusValue();
            m_serviceValue = new CP();
        }
        /// <summary>
        /// Multiplies the word by 1000, so 12 becomes 12000 Watts.
        /// </summary>
        protected override void UpdateServiceValue(Object cacheParam = null)
        {
            (m_serviceValue as CP).Watts = (m_protoValue as OneWordModBusValue).SingleValue * 1000;
        }
    }
}
