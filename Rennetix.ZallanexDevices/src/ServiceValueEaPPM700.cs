using System;
using Rennetix.Device;
using Rennetix.ProtocolModBus;
using Rennetix.Services;

namespace Rennetix.ZallanexDevices
{
    /// <summary>
    /// Service value readed for Power Active Energy
    /// To get electrical positive active energy in KWh
    /// </summary>
    public class ServiceValueEaPPM700 : ServiceValueEPM700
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
            // Registers 0 and 1 hold one float value.
            ModBusValue value = m_protoValue as ModBusValue;
            // Conversion yields a signed value, and only its non-negative part is kept for this
            // total.
            float convertedValue = ModBusVariableConversion.ConversionToSingleValue(value.ValueAsRegisters[0], value.ValueAsRegisters[1]);
            // Zero counts as positive; negative readings give 0 Wh. The value is truncated before
            // scaling: 3.9 gives 3000 Wh.
            if (convertedValue >= 0)
            {
                ((CEa)m_serviceValue).Wh = (UInt64)convertedValue * 1000;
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
        public ServiceValueEaPPM700()
        {
            m_protoValue = new ModBusValue();
            m_serviceValue = new CEa();
        }
    }
}
