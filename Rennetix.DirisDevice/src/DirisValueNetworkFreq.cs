using System;
using Rennetix.Device;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using Rennetix.Services.Quality;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Network frequency read from two registers at 0.001 Hz resolution.
    /// </summary>
    public class DirisValueNetworkFreq : DeviceValue
    {
        /// <Summary>
        /// Update Value of <see cref="CFreq" />
        /// This method convert <see cref="ProtocolValue"/> to <see cref="ServiceValue"/>
        /// It's mandatory for read or write value because device channel return <see cref="ProtocolValue"/> in raw data
        /// </Summary>
        protected override void UpdateServiceValue(Object cacheParam = null)
        {
            var protoFreq = m_protoValue as TwoWordsModBusValue;
            var servFreq = m_serviceValue as CFreq;

            // For example, a raw 50012 gives 50.012 Hz.
            servFreq.Hz = protoFreq.DoubleValue / 1000;     // The frequency must be divided by 1000 (0.001 Hz resolution)
        }

        /// <Summary>
        /// Constructor of <see cref="DirisValueNetworkFreq"/>
        /// </Summary>
        public DirisValueNetworkFreq()
        {
            // protocol value
            m_protoValue = new TwoWordsModBusValue();

            // service value
            m_serviceValue = new CFreq();
        }
    }
}
