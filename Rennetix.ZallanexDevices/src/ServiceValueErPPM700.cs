using System;
using Rennetix.Device;
using Rennetix.ProtocolModBus;
using Rennetix.Services;

namespace Rennetix.ZallanexDevices
{
    /// <summary>
    /// Service value readed for Easypact Positive Reactive Power
    /// To get electrical Positive Reactive power in KW
    /// </summary>
    public class ServiceValueErPPM700 : ServiceValueEPM700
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
            // Conversion yields a signed value, and only its non-negative part is kept for this
            // total.
            float convertedValue = ModBusVariableConversion.ConversionToSingleValue(value.ValueAsRegisters[0], value.ValueAsRegisters[1]);
            // Zero and positive readings are kept, truncated and then multiplied by 1000: 4.2
            // gives 4000 varh. Negative readings give 0.
            if (convertedValue >= 0)
            {
                ((CEr)m_serviceValue).Varh = (UInt64)convertedValue * 1000;
            }
            else
            {
                ((CEr)m_serviceValue).Varh = 0;
            }
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public ServiceValueErPPM700()
        {
            // The limit is set once here and not reassigned on update.
            m_protoValue = new ModBusValue();
            m_serviceValue = new CEr();
            ((CEr)m_serviceValue).MaxVarhValue = MAXIMUM_VARH_VALUE;
        }
    }
}
