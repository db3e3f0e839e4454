using Rennetix.Device;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// This class represents a DeviceValue that retrieves value from Diris Type 401 013 200
    /// and traduces it into a CEa
    /// </summary>
    public class DirisValueEa10Wh : DeviceValue
    {

        #region PRIVATE PART

        /// <summary>
        /// This is the upper bound reported through MaxWhValue. It is set once in the constructor,
        /// not on each update.
        /// </summary>
        private const ulong MAXIMUM_WH_VALUE = 99999999000UL;

        #endregion //PRIVATE PART

        #region PUBLIC PART

        #region DeviceValue Overrides

        /// <summary>
        /// Updates the value.
        /// </summary>
        protected override void UpdateServiceValue(Object cacheParam = null)
        {
            (m_serviceValue as CEa).Wh = (m_protoValue as TwoWordsModBusValue).UIntValue * 10UL;
        }


        #endregion //DeviceValue Overrides

        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        public DirisValueEa10Wh()
        {
            // The register counts in units of 10 Wh, so UpdateServiceValue multiplies by 10. For
            // example, a raw value of 123 gives 1230 Wh.
            m_protoValue = new TwoWordsModBusValue();
            m_serviceValue = new CEa();
            (m_serviceValue as CEa).MaxWhValue = MAXIMUM_WH_VALUE;
        }

        #endregion //PUBLIC PART.
    }
}
