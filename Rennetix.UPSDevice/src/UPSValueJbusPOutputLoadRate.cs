/*
 * Converts one ModBus word from a JBus UPS into an output load rate, written straight into the
 * CPercentage created in the constructor.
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
    public class UPSValueJbusPOutputLoadRate : Rennetix.Device.DeviceValue
    {
        public UPSValueJbusPOutputLoadRate()
        {
            m_protoValue = new OneWordModBusValue();
            m_serviceValue = new CPercentage();
        }
        /// <summary>
        /// Copies the word without scaling, so 70 is stored as 70 percent.
        /// </summary>
        protected override void UpdateServiceValue(Object cacheParam = null)
        {
            (m_serviceValue as CPercentage).Percentage = (m_protoValue as OneWordModBusValue).SingleValue;
        }
    }
}
