using Rennetix.Device;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;
using System.Linq;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// This class represents a DeviceValue that retrieves value from Diris Type 401 040 200
    /// and traduces it into a CEa
    /// </summary>
    public class DirisValueE1x2xEaP : DirisValueE53E
    {

        #region PRIVATE PART

        /// <summary>
        /// Relative address of overflow.
        /// </summary>
        private const ushort NB_OF_OVERFLOW_RELATIVE_ADDRESS = 2;

        #endregion //PRIVATE PART



        #region PUBLIC PART

        #region DeviceValue Overrides

        /// <summary>
        /// Updates the value.
        /// </summary>
        protected override void UpdateServiceValue(Object cacheParam = null)
        {
            // Must run first, because NumberOfOverFlow and EnergyMaxValue below come from the
            // properties it reads. For example, a raw value of 5 with 2 overflows gives 50 + 2 *
            // EnergyMaxValue Wh.
            this.ReadAssociatedProperties();

            (m_serviceValue as CEa).Wh = (m_protoValue as TwoWordsModBusValue).UIntValue * 10UL + (ulong)NumberOfOverFlow * (ulong)EnergyMaxValue;
            (m_serviceValue as CEa).MaxWhValue = this.EnergyMaxValue * 255UL;
        }


        #endregion //DeviceValue Overrides

        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        public DirisValueE1x2xEaP()
        {
            this.m_protoValue = new TwoWordsModBusValue();
            this.m_serviceValue = new CEa();
            // The overflow counter sits at relative address 2 for this energy.
            this.RelativeAddressOfOverFlow = NB_OF_OVERFLOW_RELATIVE_ADDRESS;
        }

        #endregion //PUBLIC PART.
    }
}
