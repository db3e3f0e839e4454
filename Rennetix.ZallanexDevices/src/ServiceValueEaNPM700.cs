using System;
using Rennetix.Device;
using Rennetix.ProtocolModBus;
using Rennetix.Services;

namespace Rennetix.ZallanexDevices
{
    /// <summary>
    /// Service value readed for Negative Active Power
    /// To get electrical negative active power in KW
    /// </summary>
    public class ServiceValueEaNPM700 : ServiceValueEPM700
    {
        /// <summary>
        /// A limit of zero is passed on as is for this meter's rollover.
        /// </summary>
        private const UInt64 MAXIMUM_WH_VALUE = 0;
        /// <summary>
        /// UpdateServiceValue
        /// </summary>
        /// <param name="cacheParam"></param>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            // Registers 0 and 1 hold one float; a read with fewer than two registers throws here.
            ModBusValue value = m_protoValue as ModBusValue;
            // Conversion yields a signed value, and only its negative part is kept for this total.
            float convertedValue = ModBusVariableConversion.ConversionToSingleValue(value.ValueAsRegisters[0], value.ValueAsRegisters[1]);
            // Negative values are exported flow; zero and positive readings give 0 Wh. The float
            // is truncated before being scaled by 1000: -12.7 gives 12000 Wh.
            if (convertedValue < 0)
            {
                ((CEa)m_serviceValue).Wh = (UInt64)Math.Abs(convertedValue) * 1000;
            }
            else
            {
                ((CEa)m_serviceValue).Wh = 0;
            }
            ((CEa)m_serviceValue).MaxWhValue = MAXIMUM_WH_VALUE;
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public ServiceValueEaNPM700()
        {
            m_protoValue = new ModBusValue();
            m_serviceValue = new CEa();
        }
    }
}
