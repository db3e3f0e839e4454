using Rennetix.Device;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// This class represents a DeviceValue that retrieves value from Diris Type 401 019 200
    /// and traduces it into a CEa
    /// </summary>
    public class DirisValueEaWh : DeviceValue
    {

        #region PRIVATE PART

        private const ulong MAXIMUM_WH_VALUE = 99999999000UL;

        #endregion //PRIVATE PART

        #region PUBLIC PART

        #region DeviceValue Overrides

        /// <summary>
        /// Updates the value.
        /// </summary>
        protected override void UpdateServiceValue(Object cacheParam = null)
        {
            (m_serviceValue as CEa).Wh = (UInt64)(m_protoValue as TwoWordsModBusValue).UIntValue;
        }


        #endregion //DeviceValue Overrides

        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        public DirisValueEaWh()
        {
            // Unlike DirisValueEa10Wh, the register already counts in Wh, so no scaling is
            // applied.
            m_protoValue = new TwoWordsModBusValue();
            m_serviceValue = new CEa();
            (m_serviceValue as CEa).MaxWhValue = MAXIMUM_WH_VALUE;
        }

        #endregion //PUBLIC PART.
    }
}
