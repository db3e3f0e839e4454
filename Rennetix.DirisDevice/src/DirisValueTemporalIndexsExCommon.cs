using Rennetix.Device;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;
using System.Linq;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// This class represents a DeviceValue that retrieves value from Diris and traduces 
    /// it into a CTemporalIndexes
    /// </summary>
    public abstract class DirisValueTemporalIndexsExCommon : DeviceValue
    {

        #region PRIVATE PART

        protected UInt16 m_energyIndex;

        protected Int32 m_relativeLength;

        /// <summary>
        /// Gets the energy object.
        /// </summary>
        /// <param name="energyValue">The energy value.</param>
        /// <returns></returns>
        protected abstract CValue GetEnergyObject(UInt64 energyValue);

        #endregion //PRIVATE PART

        #region PUBLIC PART

        public DirisValueTemporalIndexsExCommon()
        {
            this.m_serviceValue = new CTemporalIndexs();
            m_protoValue = new ModBusValue();
        }

        #region DeviceValue Overrides

        /// <summary>
        /// Updates the value.
        /// </summary>
        protected override void UpdateServiceValue(Object cacheParam = null)
        {
            ModBusValue proto_value = m_protoValue as ModBusValue;
            CTemporalIndexs service_value = m_serviceValue as CTemporalIndexs;

            // Reseting the temporal index list
            service_value.Indexs.Clear();

            // Take only "length" measures to do not read the historic measures
            UInt16[] values = proto_value.ValueAsRegisters.Take(m_relativeLength).ToArray();

            // We need to iterate from the last to the first
            for (int i = values.Count() - 1 - m_energyIndex; i >= 0; i -= 4)
            {
                // As we already lead in the previous step the whole packet we go inside the values array starting with the highest to the lowest
                UInt64 tempValue = (UInt64)new TwoWordsModBusValue(values[i - 1], values[i]).UIntValue * 1000;
                service_value.Indexs.Add(GetEnergyObject(tempValue));
            }
        }

        #endregion //DeviceValue Overrides

        /// <summary>
        /// Reads the service method from energy meter.
        /// </summary>
        /// <param name="s_dev_name">Name of the device.</param>
        /// <param name="param">The param.</param>
        /// <returns></returns>
        public override ICmdResult ReadServiceForced(String s_dev_name, Object param)
        {
            m_relativeLength = (Cfg as ServiceModBusCfg).Len;
            return base.ReadServiceForced(s_dev_name, param);
        }

        #endregion //PUBLIC PART
    }
}
