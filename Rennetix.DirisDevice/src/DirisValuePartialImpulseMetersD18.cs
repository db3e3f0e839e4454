/*
 * Fills the partial values of twenty impulse meters from the second half of a Modbus register
 * block in which each value spans four registers.
 */
using System;
using System.Xml.Linq;
using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.Services;


namespace Rennetix.DirisDevice
{
    public class DirisValuePartialImpulseMetersD18 : DirisValueD18ImpulseMeters
    {
        private const int NB_IMPULSE_COUNTERS = 20;
        private const int SIZE_OF_A_PARTIAL_IMPULSE_VALUE = 4;
        private void UpdatePartialValues(Rennetix.ProtocolModBus.ModBusValue modbus_value)
        {
            UInt16 newValue1;
            UInt16 newValue2;
            UInt16 newValue3;
            UInt16 newValue4;

            // 2 × 20 × 4 = 160 registers with an offset of 80, so this reads registers 80 to 159;
            // the total values use registers 0 to 79 of the same layout.
            nbRegisteredValueToRead = (UInt16)(2 * NB_IMPULSE_COUNTERS * SIZE_OF_A_PARTIAL_IMPULSE_VALUE);
            offset = (UInt16)(nbRegisteredValueToRead / 2);

            int indexMeterValue = 0;

            // Meter k takes registers 80+4k to 83+4k, so the meter list must already hold at least
            // twenty entries.
            for (int i = offset; i < nbRegisteredValueToRead; i += SIZE_OF_A_PARTIAL_IMPULSE_VALUE)
            {
                // The four words are joined with the first one most significant into a 64-bit
                // count: words 0, 0, 1, 2 give 65538.
                newValue1 = Convert.ToUInt16(modbus_value.ValueAsRegisters[i]);
                newValue2 = Convert.ToUInt16(modbus_value.ValueAsRegisters[i + 1]);
                newValue3 = Convert.ToUInt16(modbus_value.ValueAsRegisters[i + 2]);
                newValue4 = Convert.ToUInt16(modbus_value.ValueAsRegisters[i + 3]);

                (m_serviceValue as CImpulseMeters).Meters[indexMeterValue++].MeterValue = ((ulong)newValue1 << 48) + ((ulong)newValue2 << 32) + ((ulong)newValue3 << 16) + newValue4;
            }
        }
        #region Constructor

        public DirisValuePartialImpulseMetersD18(XElement xml_node_param)
            : base(xml_node_param)
        {
        }

        #endregion Constructor
    }
}
