/*
 * Exposes a device time counter: two Modbus register words are read as one number of seconds, and
 * each update turns that number into the TimeSpan of the CTimeCounter service value.
 */
using System;
using Rennetix.Services;
using Rennetix.ProtocolModBus;
using Rennetix.Device;

namespace Rennetix.DirisDevice
{
    public class DirisValueTimeCounterAtys : DeviceValue
    {
        public DirisValueTimeCounterAtys() 
        {
            m_serviceValue = new CTimeCounter();

            m_protoValue = new TwoWordsModBusValue();
        }

        #region CDeviceValue override

        protected override void UpdateServiceValue(object cacheParam = null)
        {
            (m_serviceValue as CTimeCounter).TimeSpanValue = TimeSpan.FromSeconds((m_protoValue as TwoWordsModBusValue).DoubleValue);
        }

        #endregion
    }
}
