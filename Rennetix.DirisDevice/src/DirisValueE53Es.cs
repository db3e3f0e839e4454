using System.Linq;
using Rennetix.Device;
using Rennetix.ProtocolModBus;
using Rennetix.Services;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Apparent energy read through the overflow table, using word 2 as its overflow count.
    /// </summary>
    public class DirisValueE53Es : DirisValueE53E
    {
        // Private declarations
        private const ushort NB_OF_OVERFLOW_RELATIVE_ADDRESS = 2; // Overflow is on 7 word length from 0x9000, and number of overflow is 3rd value of this 7 length table

        protected override void UpdateServiceValue(object cacheParam = null)
        {
            // The overflow table read also refreshes EnergyMaxValue, which this total uses as
            // the wrap value.
            ReadAssociatedProperties();

            (m_serviceValue as CEs).VAh = (ulong)(m_protoValue as TwoWordsModBusValue).UIntValue * 1000 + (ulong)NumberOfOverFlow * (ulong)EnergyMaxValue;
        }

        //******************************************************************
        // Constructors & cloning
        public DirisValueE53Es()
        {
            // init protocol value
            m_protoValue = new TwoWordsModBusValue();
            m_serviceValue = new CEs();
            RelativeAddressOfOverFlow = NB_OF_OVERFLOW_RELATIVE_ADDRESS;
        }
    }
}
