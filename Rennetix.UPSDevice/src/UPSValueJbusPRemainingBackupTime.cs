/*
 * Converts one ModBus word from a JBus UPS into the remaining backup time, written straight into
 * the CTimeCounter created in the constructor.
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
    public class UPSValueJbusPRemainingBackupTime : Rennetix.Device.DeviceValue
    {
        public UPSValueJbusPRemainingBackupTime()
        {
            m_protoValue = new OneWordModBusValue();
            m_serviceValue = new CTimeCounter(); 
        }
        /// <summary>
        /// Reads the word as whole minutes, so 45 becomes 45 minutes, unlike the Adibus hundredths
        /// of an hour.
        /// </summary>
        protected override void UpdateServiceValue(Object cacheParam = null)
        {
            (m_serviceValue as CTimeCounter).TimeSpanValue = TimeSpan.FromMinutes((m_protoValue as OneWordModBusValue).SingleValue);
        }
    }
}
