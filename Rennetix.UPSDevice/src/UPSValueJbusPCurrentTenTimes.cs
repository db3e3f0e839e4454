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
    public class UPSValueJbusPCurrentTenTimes : Rennetix.Device.DeviceValue
    {
        public UPSValueJbusPCurrentTenTimes()
        {
            m_protoValue = new OneWordModBusValue();
            m_serviceValue = new CI();
        }
        /// <summary>
        /// Scales the word by 1000 / 10, so 52 becomes 5200 MilliAmps.
        /// </summary>
        protected override void UpdateServiceValue(Object cacheParam = null)
        {
            (m_serviceValue as CI).MilliAmps = (m_protoValue as OneWordModBusValue).SingleValue * 1000.0 / 10.0;
        }
    }
}
