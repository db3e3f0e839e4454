using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;
using System.Linq;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// This class represents a DeviceValue that retrieves value from Diris Type 401 040 200
    /// and traduces it into a CEr
    /// </summary>
    public class DirisValueE1x2xErP : DirisValueE53E
    {

        #region PRIVATE PART

        /// <summary>
        /// Relative address of overflow.
        /// </summary>
        private const ushort NB_OF_OVERFLOW_RELATIVE_ADDRESS = 3;

        #endregion //PRIVATE PART



        #region PUBLIC PART

        #region DeviceValue Overrides

        /// <summary>
        /// Updates the value.
        /// </summary>
        protected override void UpdateServiceValue(Object cacheParam = null)
        {
            this.ReadAssociatedProperties();

            (m_serviceValue as CEr).Varh = (m_protoValue as TwoWordsModBusValue).UIntValue * 10UL + (ulong)NumberOfOverFlow * (ulong)EnergyMaxValue;
            (m_serviceValue as CEr).MaxVarhValue = this.EnergyMaxValue * 255UL;
        }


        #endregion //DeviceValue Overrides

        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        public DirisValueE1x2xErP()
        {
            this.m_protoValue = new TwoWordsModBusValue();
            this.m_serviceValue = new CEr();
            this.RelativeAddressOfOverFlow = NB_OF_OVERFLOW_RELATIVE_ADDRESS;
        }

        #endregion //PUBLIC PART.
    }
}
