using System.Linq;
using Rennetix.ProtocolModBus;
using Rennetix.Services;


namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Active energy (negative direction, by its overflow slot) whose counter wraps; the overflow
    /// count sits at word 4 of the overflow table.
    /// </summary>
    public class DirisValueE53EaN : DirisValueE53E
    {
        //*************************************************************
        // Protected members

        private const ushort NB_OF_OVERFLOW_RELATIVE_ADDRESS = 4; // Overflow is on 7 word length from 0x9000, and number of overflow is 5th value of this 7 length table

        /// <summary>
        /// The overflow table is re-read on every update, so the count and max value match the
        /// current energy reading.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            // On a failed read both fields become 0 and Wh falls back to the raw reading only.
            ReadAssociatedProperties();

            (m_serviceValue as CEa).Wh = (ulong)(m_protoValue as TwoWordsModBusValue).UIntValue * 1000 + (ulong)NumberOfOverFlow * EnergyMaxValue; // used when no TotalAddress = true
            (m_serviceValue as CEa).MaxWhValue = (ulong)EnergyMaxValue * MAX_SIZE_OF_OVERFLOW;
        }
        //******************************************************************
        // Constructors & cloning
        public DirisValueE53EaN()
        {
            // init protocol value
            m_protoValue = new TwoWordsModBusValue();
            // RelativeAddressOfOverFlow must be set before the first update, because
            // ReadAssociatedProperties indexes the table with it.
            m_serviceValue = new CEa();
            RelativeAddressOfOverFlow = NB_OF_OVERFLOW_RELATIVE_ADDRESS;
        }
    }
}
