/*
 * Converts a two-register Modbus reading into a frequency: the constructor pairs a
 * TwoWordsModBusValue with a CFreq, and UpdateServiceValue divides the raw value by 10, so a raw
 * 500 becomes 50 Hz.
 */
using Rennetix.Device;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;

namespace Rennetix.DirisDevice
{
    public class DirisValueCMV2Freq : DeviceValue
    {
        public DirisValueCMV2Freq()
            : base()
        {
            m_protoValue = new TwoWordsModBusValue();
            m_serviceValue = new CFreq();
        }

        /// <summary>
        /// Updates the value.
        /// </summary>
        protected override void UpdateServiceValue(Object cacheParam = null)
        {
            (m_serviceValue as CFreq).Hz = (m_protoValue as TwoWordsModBusValue).DoubleValue / 10;
        }
    }
}
