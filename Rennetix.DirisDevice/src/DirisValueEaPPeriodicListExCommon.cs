using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// This class represents a DeviceValue that retrieves value from E61 and traduces 
    /// it into a CTemporalIndexes  
    /// </summary>
    public class DirisValueEaPPeriodicListExCommon : DirisValueTemporalIndexsExCommon
    {

        #region PUBLIC PART

        /// <summary>
        /// Initializes a new instance of the <see cref="DirisValueEaPPeriodicListExCommon"/> class.
        /// </summary>
        public DirisValueEaPPeriodicListExCommon()
        {
            // Skips the last two registers before walking back four registers at a time. For
            // example, with a length of 8 it reads the pairs (4,5) and (0,1).
            m_energyIndex = 2;
        }

        #region DirisValueTemporalIndexsExCommon Overrides

        /// <summary>
        /// Gets the energy object.
        /// </summary>
        /// <param name="energyValue">The energy value.</param>
        /// <returns></returns>
        protected override CValue GetEnergyObject(UInt64 energyValue)
        {
            return new CEa(energyValue);
        }

        #endregion
        #endregion
    }
}
