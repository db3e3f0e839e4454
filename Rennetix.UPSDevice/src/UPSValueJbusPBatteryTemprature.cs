/*
 * Converts one ModBus word from a JBus UPS into battery temperature, written straight into the
 * CTemprature created in the constructor.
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
    public class UPSValueJbusPBatteryTemprature : Rennetix.Device.DeviceValue
    {
        public UPSValueJbusPBatteryTemprature()
        {
            m_protoValue = new OneWordModBusValue();
            m_serviceValue = new CTemprature();
        }
        /// <summary>
        /// Copies the word without scaling, so 25 becomes 25 degrees centigrade.
        /// </summary>
        protected override void UpdateServiceValue(Object cacheParam = null)
        { 
            (m_serviceValue as CTemprature).DegreeCentiGrade = (m_protoValue as OneWordModBusValue).SingleValue;
        }
    }
}
