/*
 * Turns a two-word counter, read as hundredths of an hour, into a TimeSpan for CTimeCounter.
 */
using System;
using Rennetix.Device;
using Rennetix.ProtocolModBus;
using Rennetix.Services;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Time Counter value
    /// </summary>
    public class DirisValueTimeCounter : DeviceValue
    {
        //******************************************************************
        // Constructors & cloning
        public DirisValueTimeCounter()
        {
            // init protocol value
            m_protoValue = new TwoWordsModBusValue();
            m_serviceValue = new CTimeCounter();
        }
        //******************************************************************
        // Protected methods
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            (m_serviceValue as CTimeCounter).TimeSpanValue = TimeSpan.FromHours((m_protoValue as TwoWordsModBusValue).DoubleValue / 100);
        }
    }
}
