using Rennetix.Device;
using Rennetix.ProtocolModBus;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Base for energy values whose device counter wraps. It reads the 7-word overflow table at
    /// 0x9000: words 0-1 hold the wrap value in Wh, and each subclass picks its own overflow-count
    /// word.
    /// </summary>
    public abstract class DirisValueE53E : DeviceValue
    {

        //*************************************************************
        // Private declarations
        private const int OVERFLOW_TABLE_ADDRESS = 0x9000;
        /// <summary>
        /// The length check on the read result uses this size, so a shorter reply is treated as a
        /// read failure.
        /// </summary>
        private const int OVERFLOW_TABLE_WORD_SIZE = 7; // Also see EnergyMaxValue and NumberOfOverFlow

        /// <summary>
        /// Maximum overflow count: the reported maximum total is EnergyMaxValue * 255.
        /// </summary>
        protected const ushort MAX_SIZE_OF_OVERFLOW = 255;

        private ushort m_RelativeAddressOfOverFlow;
        /// <summary>
        /// Stays 0 until a good read, so totals never add a stale or random overflow.
        /// </summary>
        private ushort m_numberOfOverFlow = 0; // need to be initialised for read error cases 
      // *******************************************************
        // Properties

        public uint EnergyMaxValue // Hexa decimal value in Wh
        {
            get { return m_energyMaxValue; }
            set { m_energyMaxValue = value; }
        }
        private uint m_energyMaxValue;

        // The relative address in the table 0x9000 to find offset value
        public ushort RelativeAddressOfOverFlow
        {
            get { return m_RelativeAddressOfOverFlow; }
            set { m_RelativeAddressOfOverFlow = value; }
        }

        public ushort NumberOfOverFlow
        {
            get { return m_numberOfOverFlow; }
            set { m_numberOfOverFlow = value; }
        }

        //******************************************************************
        // For Eastron Active Energy and Reactive Energy devices we need to read
        // associated parameters : max value for the energy device
        protected void ReadAssociatedProperties()
        {
            ushort[] val = null;

            // When there is no driver nothing is read and the previous EnergyMaxValue and
            // NumberOfOverFlow are kept.
            ProtocolModBus.ProtocolModBus protoModBus = Protocol as ProtocolModBus.ProtocolModBus;
            if (protoModBus.Driver != null)
            {
                val = protoModBus.ReadOperation(OVERFLOW_TABLE_ADDRESS, OVERFLOW_TABLE_WORD_SIZE);
                if ((val != null) && (val.Length == OVERFLOW_TABLE_WORD_SIZE))
                {
                    // Example: words giving 1,000,000 with an overflow count of 2 add 2,000,000 Wh
                    // to the total.
                    EnergyMaxValue = (new TwoWordsModBusValue(val[0], val[1])).UIntValue;
                    // The index must stay below 7; subclasses use 2 or 4.
                    NumberOfOverFlow = val[RelativeAddressOfOverFlow];
                }
                else
                {
                    NumberOfOverFlow = 0;
                    EnergyMaxValue = 0;
                }
            }
        }
    }
}
