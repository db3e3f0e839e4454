/*
 * Interprets a two-word Modbus value as a count of seconds and stores it as the TimeSpan of a
 * CTimeCounter, so a raw 3600 becomes one hour.
 */
using System;
using Rennetix.Protocol;
using Rennetix.Device;
using Rennetix.ProtocolModBus;
using Rennetix.Services;

namespace Rennetix.DirisDevice
{
    public class DirisValueNetworkTimeCounter : DeviceValue
    {
        public DirisValueNetworkTimeCounter()
            : base()
        {
            m_protoValue = new TwoWordsModBusValue();
            m_serviceValue = new CTimeCounter();
        }

        protected override void UpdateServiceValue(Object cacheParam = null)
        {
            (m_serviceValue as CTimeCounter).TimeSpanValue = TimeSpan.FromSeconds((m_protoValue as TwoWordsModBusValue).DoubleValue);
        }
    }
}
