/*
 * Converts one ModBus word from a JBus UPS into a voltage in a CU, written straight into the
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
    public class UPSValueJbusPVoltage : Rennetix.Device.DeviceValue
    {
        public UPSValueJbusPVoltage()
        {
            m_protoValue = new OneWordModBusValue();
            m_serviceValue = new CU();
        }
        /// <summary>
        /// Multiplies the word by 1000, so 230 becomes 230000 MilliVolts.
        /// </summary>
        protected override void UpdateServiceValue(Object cacheParam = null)
        {
            (m_serviceValue as CU).MilliVolts = (m_protoValue as OneWordModBusValue).SingleValue * 1000.0;
        }
    }
}
