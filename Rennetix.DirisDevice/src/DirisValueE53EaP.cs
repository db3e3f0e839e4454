using System.Linq;
using Rennetix.ProtocolModBus;
using Rennetix.Services;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Active energy (positive direction) that wraps; the overflow count is word 2 of the table.
    /// </summary>
    public class DirisValueE53EaP : DirisValueE53E
    {
        //*************************************************************
        // Protected members

        private const ushort NB_OF_OVERFLOW_RELATIVE_ADDRESS = 2; // Overflow is on 7 word length from 0x9000, and number of overflow is 3rd value of this 7 length table

        /// <summary>
        /// Example: raw 1234 kWh with 1 overflow of 1,000,000 Wh gives 1,234,000 + 1,000,000 =
        /// 2,234,000 Wh.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            ReadAssociatedProperties();

            (m_serviceValue as CEa).Wh = (ulong)(m_protoValue as TwoWordsModBusValue).UIntValue * 1000 + (ulong)NumberOfOverFlow * EnergyMaxValue; // used when no TotalAddress = true
            (m_serviceValue as CEa).MaxWhValue = (ulong)EnergyMaxValue * MAX_SIZE_OF_OVERFLOW;
        }
        //******************************************************************
        // Constructors & cloning
        public DirisValueE53EaP()
        {
            // init protocol value
            m_protoValue = new TwoWordsModBusValue();
            m_serviceValue = new CEa();
            // This must be set before the first update, which indexes the overflow table with it.
            RelativeAddressOfOverFlow = NB_OF_OVERFLOW_RELATIVE_ADDRESS;
        }
    }
}
