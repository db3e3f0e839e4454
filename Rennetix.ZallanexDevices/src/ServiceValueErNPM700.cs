using System;
using Rennetix.Device;
using Rennetix.ProtocolModBus;
using Rennetix.Services;

namespace Rennetix.ZallanexDevices
{
    /// <summary>
    /// Service value readed for Easypact Negative Reactive Power
    /// To get electrical negative Reactive power in KW
    /// </summary>
    public class ServiceValueErNPM700 : ServiceValueEPM700
    {
        /// <summary>
        /// A limit of zero is passed on as is for this meter's rollover.
        /// </summary>
        private const UInt64 MAXIMUM_VARH_VALUE = 0;
        /// <summary>
        /// UpdateServiceValue
        /// </summary>
        /// <param name="cacheParam"></param>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            // Registers 0 and 1 hold one float value.
            ModBusValue value = m_protoValue as ModBusValue;
            // Conversion yields a signed value, and only its negative part is kept for this total.
            float convertedValue = ModBusVariableConversion.ConversionToSingleValue(value.ValueAsRegisters[0], value.ValueAsRegisters[1]);
            // Only negative readings count, as an absolute value truncated and then multiplied by
            // 1000: -2.5 gives 2000 varh.
            if (convertedValue < 0)
            {
                ((CEr)m_serviceValue).Varh = (UInt64)Math.Abs(convertedValue) * 1000;
            }
            else
            {
                ((CEr)m_serviceValue).Varh = 0;
            }
        }
        
        /// <summary>
        /// Default constructor
        /// </summary>
        public ServiceValueErNPM700()
        {
            // The limit is set once here and not reassigned on update.
            m_protoValue = new ModBusValue();
            m_serviceValue = new CEr();
            ((CEr)m_serviceValue).MaxVarhValue = MAXIMUM_VARH_VALUE;
        }
    }
}
