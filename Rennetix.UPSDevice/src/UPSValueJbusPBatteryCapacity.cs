/*
 * Converts one ModBus word from a JBus UPS into battery capacity in a CAh, written straight into
 * the service value created in the constructor.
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
    public class UPSValueJbusPBatteryCapacity : Rennetix.Device.DeviceValue
    {
        public UPSValueJbusPBatteryCapacity()
        {
            m_protoValue = new OneWordModBusValue();
            m_serviceValue = new CAh();
        }
        /// <summary>
        /// Divides the word by 10, so 455 becomes 45.5 Ah.
        /// </summary>
        protected override void UpdateServiceValue(Object cacheParam = null)
        {
            (m_serviceValue as CAh).Ah = (m_protoValue as OneWordModBusValue).SingleValue / 10.0;
        }
    }
}
