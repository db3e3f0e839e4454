/*
 * Converts one ModBus word from a JBus UPS into apparent power in a CS, written straight into the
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
    public class UPSValueJbusPApparentPowerTenTimes : Rennetix.Device.DeviceValue
    {
        public UPSValueJbusPApparentPowerTenTimes()
        {
            m_protoValue = new OneWordModBusValue();
            m_serviceValue = new CS();
        }
        /// <summary>
        /// Scales the word by 1000 / 10, so 123 becomes 12300 va.
        /// </summary>
        protected override void UpdateServiceValue(Object cacheParam = null)
        {
            (m_serviceValue as CS).va = (m_protoValue as OneWordModBusValue).SingleValue * 1000.0 / 10.0;
        }
    }
}
