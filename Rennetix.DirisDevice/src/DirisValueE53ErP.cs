using System.Linq;
using Rennetix.ProtocolModBus;
using Rennetix.Services;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Reactive energy that wraps; its overflow count is word 2 of the table.
    /// </summary>
    public class DirisValueE53ErP : DirisValueE53E
    {
        //*************************************************************
        // Protected members

        private const ushort NB_OF_OVERFLOW_RELATIVE_ADDRESS = 2; // Overflow is on 7 word length from 0x9000, and number of overflow is 3th value of this 7 length table

        protected override void UpdateServiceValue(object cacheParam = null)
        {
            // The maximum is EnergyMaxValue times 255, the same bound as MAX_SIZE_OF_OVERFLOW in
            // the base class.
            ReadAssociatedProperties();

            (m_serviceValue as CEr).Varh = (ulong)(m_protoValue as TwoWordsModBusValue).UIntValue * 1000 + (ulong)NumberOfOverFlow * EnergyMaxValue; // used when no TotalAddress = true
            (m_serviceValue as CEr).MaxVarhValue = (ulong)EnergyMaxValue * 255;
        }
        //******************************************************************
        // Constructors & cloning
        public DirisValueE53ErP()
        {
            // init protocol value
            m_protoValue = new TwoWordsModBusValue();
            m_serviceValue = new CEr();
            // This must be set before the first update, which indexes the overflow table with it.
            RelativeAddressOfOverFlow = NB_OF_OVERFLOW_RELATIVE_ADDRESS;
        }
    }
}
