using System;
using Rennetix.Device;
using Rennetix.ProtocolModBus;
using Rennetix.Services;

namespace Rennetix.ZallanexDevices
{
    /// <summary>
    /// Service value readed for Power Meter 800 metrology
    /// To get electrical Reactive energy value for all four Reactive energies
    /// </summary>
    public class ServiceValueErPM800 : DeviceValue
    {
        /// <summary>
        /// Rollover limit of 16 nines, matching four registers of four decimal digits each.
        /// </summary>
        private const UInt64 MAXIMUM_VARH_VALUE = 9999999999999999;
        /// <summary>
        /// UpdateServiceValue
        /// </summary>
        /// <param name="cacheParam"></param>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            // Each register is a base-10000 group and is not BCD-decoded. Example: {1, 2, 0, 0}
            // gives 1 + 2*10000 = 20001 varh.
            UInt64 val1, val2, val3, val4;
            // The protocol value is created as TwoWordsModBusValue, yet it is read here as
            // ModBusValue with four registers.
            ModBusValue value = m_protoValue as ModBusValue;
            val1 = value.ValueAsRegisters[0];
            val2 = value.ValueAsRegisters[1] * 10000UL;
            val3 = value.ValueAsRegisters[2] * 100000000UL;
            // Register 3 is the most significant group, weighted by 10^12.
            val4 = value.ValueAsRegisters[3] * 1000000000000UL;
            ((CEr)m_serviceValue).Varh = val1 + val2 + val3 + val4;
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public ServiceValueErPM800()
        {
            m_protoValue = new TwoWordsModBusValue();
            m_serviceValue = new CEr();
            ((CEr)m_serviceValue).MaxVarhValue = MAXIMUM_VARH_VALUE;
        }
    }
}
