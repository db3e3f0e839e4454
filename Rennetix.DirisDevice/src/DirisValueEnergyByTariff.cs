using Rennetix.Device;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// This class represents a DeviceValue that retrieves value from Diris of tariffs 
    /// and traduces it into a EnergyByTariff
    /// </summary>
    public abstract class DirisValueEnergyByTariff : DeviceValue
    {

        #region XML attribute names

        public const string XML_ATTR_ENERGY_INDEX = "EnergyIndex";

        #endregion

        #region PRIVATE PART

        /// <summary>
        /// Stays 0 when the EnergyIndex attribute is missing or not a valid UInt16. In that case
        /// the tariff pairs start at register 0 and overlap the count and current-tariff registers.
        /// </summary>
        private UInt16 m_EnergyIndex;
        protected int m_relativeLength;

        /// <summary>
        /// Gets the energy object.
        /// </summary>
        /// <param name="energyValue">The energy value.</param>
        /// <returns></returns>
        protected abstract CValue GetEnergyObject(UInt64 energyValue);

        #endregion

        #region PUBLIC PART

        /// <summary>
        /// Initializes a new instance of the <see cref="DirisValueEnergyByTariff" /> class.
        /// </summary>
        /// <param name="xml_node_param">The XML node param.</param>
        public DirisValueEnergyByTariff(XElement xml_node_param) :
            base()
        {
            m_serviceValue = new CEnergyByTariff();
            m_protoValue = new ModBusValue();

            if (xml_node_param != null)
            {
                // Retrieve energy index from XML otherwise initialise it to 0 
                XAttribute energyIndex = xml_node_param.Attribute(XML_ATTR_ENERGY_INDEX);
                if (energyIndex != null)
                {
                    if (!UInt16.TryParse(energyIndex.Value, out m_EnergyIndex))
                    {
                    }
                }
                else
                {
                }
            }
            else
            {
            }
        }

        #region DeviceValue Overrides

        /// <summary>
        /// Updates the service value.
        /// </summary>
        protected override void UpdateServiceValue(Object cacheParam = null)
        {
            ModBusValue proto_value = m_protoValue as ModBusValue;
            CEnergyByTariff service_value = m_serviceValue as CEnergyByTariff;

            // Reseting the tariff list
            service_value.TariffList.Clear();

            // Register 0 holds the tariff count and register 1 holds the active tariff number.
            service_value.TariffCount = proto_value.ValueAsRegisters[0];
            service_value.TariffInProgress = GetCurrentTariff(proto_value.ValueAsRegisters[1]);

            // Constructing the tariff list
            for (int i = m_EnergyIndex; i < m_EnergyIndex + service_value.TariffCount * 2; i += 2)
            {
                // For example, with EnergyIndex 2 and 3 tariffs, it reads the pairs (2,3), (4,5)
                // and (6,7). Each pair is scaled by GetMultiplier.
                UInt64 tempValue = new TwoWordsModBusValue(proto_value.ValueAsRegisters[i], proto_value.ValueAsRegisters[i + 1]).UIntValue * GetMultiplier();
                service_value.TariffList.Add(GetEnergyObject(tempValue));
            }
        }

        #endregion

        /// <summary>
        /// Gets the current tariff.
        /// </summary>
        /// <param name="tariffNumber">The tariff number.</param>
        /// <returns></returns>
        protected virtual int GetCurrentTariff(UInt16 tariffNumber)
        {
            // cf Diris documentation no tariff is 255
            return tariffNumber == 255 ? 1 : tariffNumber;
        }

        /// <summary>
        /// Gets the multiplier of the energy value.
        /// Example: if modusV3 return energy in Wh the multiplier will be 1000 to display kWh
        /// </summary>
        /// <returns></returns>
        protected virtual UInt32 GetMultiplier()
        {
            // Registers count in units of 1000 Wh by default. For example, a raw value of 7 gives
            // 7000 Wh.
            return 1000;
        }

        #endregion
    }
}
