/*
 * Converts one ModBus word from a JBus UPS into a power factor in a CpF, written straight into the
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
    public class UPSValueJbusPPowerFactor : Rennetix.Device.DeviceValue
    {
        public UPSValueJbusPPowerFactor()
        {
            m_protoValue = new OneWordModBusValue();
            m_serviceValue = new CpF();
        }
        /// <summary>
        /// Copies the word into CosPhi without any scaling.
        /// </summary>
        protected override void UpdateServiceValue(Object cacheParam = null)
        {
            (m_serviceValue as CpF).CosPhi = (m_protoValue as OneWordModBusValue).SingleValue;
        }
    }
}
