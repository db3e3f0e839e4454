using Rennetix.Device;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;
using System.Linq;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// This class represents a DeviceValue that retrieves value from E63 and transforms 
    /// it into a CTemporalIndexes
    /// </summary>
    public class DirisValueEaPPeriodicListE63 : DirisValueTemporalIndexsExCommon
    {

        #region PUBLIC PART

        /// <summary>
        /// Initializes a new instance of the <see cref="DirisValueEaPPeriodicListE63"/> class.
        /// </summary>
        public DirisValueEaPPeriodicListE63()
        {
            // An index of 0 starts the walk at the very last register of the configured length.
            m_energyIndex = 0;
        }

        #region DeviceValue Overrides

        /// <summary>
        /// Updates the service value.
        /// </summary>
        /// <param name="cacheParam">The cache param.</param>
        protected override void UpdateServiceValue(Object cacheParam = null)
        {
            ModBusValue proto_value = m_protoValue as ModBusValue;
            CTemporalIndexs service_value = m_serviceValue as CTemporalIndexs;

            // Reseting the measure list
            service_value.Indexs.Clear();

            // Take only "length" measures to do not read the historic measures
            UInt16[] values = proto_value.ValueAsRegisters.Take(m_relativeLength).ToArray();


            // Walks register pairs from the end toward the start, two registers per step. For
            // example, with 6 registers it reads the pairs (4,5), (2,3) and (0,1), so the last
            // pair comes first in Indexs.
            for (int i = values.Count() - 1 - m_energyIndex; i >= 0; i -= 2)
            {
                // Each pair is scaled by 1000 to give Wh.
                UInt64 tempValue = (UInt64)new TwoWordsModBusValue(values[i - 1], values[i]).UIntValue * 1000;

                service_value.Indexs.Add(GetEnergyObject(tempValue));
            }
        }

        #endregion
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
    }
}
