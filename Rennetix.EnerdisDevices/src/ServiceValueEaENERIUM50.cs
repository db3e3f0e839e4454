/*
 * Turns a four-register Modbus reading into a Wh energy total: registers 2 and 3 count millions of
 * Wh, and registers 0 and 1 add the remainder.
 */
using System;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using Rennetix.Device;

namespace Rennetix.EnerdisDevices
{
    public class ServiceValueEaENERIUM50 : Rennetix.Device.DeviceValue
    {
        /// <summary>
        /// Handed to CEa as its MaxWhValue in the constructor.
        /// </summary>
        private const UInt64 MAXIMUM_WH_VALUE = 999999999999;
        private const UInt64 MWH_SCALE_VALUE = 1000000;

        protected override void UpdateServiceValue(Object cacheParam = null)
        {

            ModBusValue theModbusValue = m_protoValue as ModBusValue;
            TwoWordsModBusValue theDecimalPart = new TwoWordsModBusValue(theModbusValue.ValueAsRegisters[0], theModbusValue.ValueAsRegisters[1]);
            // For example, registers 2–3 reading 5 and registers 0–1 reading 250 give 5 ×
            // 1,000,000 + 250 = 5,000,250 Wh.
            TwoWordsModBusValue theIntegerPart = new TwoWordsModBusValue(theModbusValue.ValueAsRegisters[2], theModbusValue.ValueAsRegisters[3]);
            (m_serviceValue as CEa).Wh = theIntegerPart.UIntValue * MWH_SCALE_VALUE + theDecimalPart.UIntValue;

        }

        public ServiceValueEaENERIUM50()
        {
            m_protoValue = new ModBusValue();
            m_serviceValue = new CEa();
            (m_serviceValue as CEa).MaxWhValue = MAXIMUM_WH_VALUE;
        }
    }
}
