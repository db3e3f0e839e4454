/*
 * Fills the total value and maximum of twenty impulse meters from the first 80 Modbus registers,
 * four per meter.
 */
using System;
using System.Xml.Linq;
using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.Services;


namespace Rennetix.DirisDevice
{
    public class DirisValueTotalImpulseMetersD18 : DirisValueD18ImpulseMeters
    {
        #region Constants
        const int SIZE_OF_AN_IMPULSE_VALUE = 4;
        /// <summary>
        /// The loop uses this size both for its step and for the length, and both sizes are 4.
        /// </summary>
        const int SIZE_OF_A_PARTIAL_IMPULSE_VALUE = 4;  
        const int NB_IMPULSE_COUNTERS = 20;           
        #endregion Constants

        private void UpdateTotalValues(Rennetix.ProtocolModBus.ModBusValue modbus_value)
        {
            UInt16 newValue1;
            UInt16 newValue2;
            UInt16 newValue3;
            UInt16 newValue4;

            // With an offset of 0 and a length of 20 × 4 = 80, registers 0 to 79 are read; the
            // partial values take 80 to 159.
            offset = 0;
            nbRegisteredValueToRead = (UInt16)((NB_IMPULSE_COUNTERS * SIZE_OF_A_PARTIAL_IMPULSE_VALUE) + offset);

            int indexMeterValue = 0;
            // Meter k takes registers 4k to 4k+3, so the meter list must already hold at least
            // twenty entries.
            for (int i = offset; i < nbRegisteredValueToRead; i += SIZE_OF_A_PARTIAL_IMPULSE_VALUE)
            {
                // The four words are joined with the first one most significant: words 0, 0, 1, 2
                // give 65538. Each meter also gets GetMaxTotalValue as its maximum.
                newValue1 = Convert.ToUInt16(modbus_value.ValueAsRegisters[i]);
                newValue2 = Convert.ToUInt16(modbus_value.ValueAsRegisters[i + 1]);
                newValue3 = Convert.ToUInt16(modbus_value.ValueAsRegisters[i + 2]);
                newValue4 = Convert.ToUInt16(modbus_value.ValueAsRegisters[i + 3]);

                (m_serviceValue as CImpulseMeters).Meters[indexMeterValue].MeterValue = ((ulong)newValue1 << 48) + ((ulong)newValue2 << 32) + ((ulong)newValue3 << 16) + newValue4;
                (m_serviceValue as CImpulseMeters).Meters[indexMeterValue++].MaxValue = GetMaxTotalValue();
            }
        }

        #region Constructor

        public DirisValueTotalImpulseMetersD18(XElement xml_node_param)
            : base(xml_node_param)
        {
        }

        #endregion Constructor
    }
}
