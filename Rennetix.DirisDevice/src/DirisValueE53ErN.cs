using System.Linq;
using Rennetix.ProtocolModBus;
using Rennetix.Services;


namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Reactive energy that wraps; its overflow count is word 4 of the table, the same slot as
    /// DirisValueE53EaN.
    /// </summary>
    public class DirisValueE53ErN : DirisValueE53E
    {
        //*************************************************************
        // Protected members

        // Private declarations
        private const ushort NB_OF_OVERFLOW_RELATIVE_ADDRESS = 4; // Overflow is on 7 word length from 0x9000, and number of overflow is 5th value of this 7 length table

        /// <summary>
        /// The cast to ulong comes before the multiply, so a 32-bit kvarh reading times 1000 cannot
        /// overflow uint.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            ReadAssociatedProperties();

            (m_serviceValue as CEr).Varh = (ulong)(m_protoValue as TwoWordsModBusValue).UIntValue * 1000 + (ulong)NumberOfOverFlow * EnergyMaxValue; // used when no TotalAddress = true
            (m_serviceValue as CEr).MaxVarhValue = (ulong)EnergyMaxValue * MAX_SIZE_OF_OVERFLOW;
        }

        //******************************************************************
        // Constructors & cloning
        public DirisValueE53ErN()
        {
            // init protocol value
            m_protoValue = new TwoWordsModBusValue();
            // Reactive energy uses CEr, so Varh and MaxVarhValue are set instead of Wh.
            m_serviceValue = new CEr();
            RelativeAddressOfOverFlow = NB_OF_OVERFLOW_RELATIVE_ADDRESS;
        }
    }
}
