namespace Rennetix.DirisDevice
{
    using Rennetix.ProtocolModBus;
    using Rennetix.Services;
    using System.Xml.Linq;

    /// <summary>
    /// Implementation DeviceValue to read the Ea information by tariff (tariff 1 to 8)
    /// </summary>
    public class DirisValueEaByTariffNewMeasure : DirisValuePMDMetrology
    {
        #region attributes
        /// <summary>
        /// Helper class that map register value to CEnergyByTariff service value.
        /// </summary>
        private EnergyByTariffMapper m_energyByTarifMapper;
        #endregion

        #region constructor
        /// <summary>
        /// Construct a DirisValueEaByTariffNewMeasure.
        /// </summary>
        public DirisValueEaByTariffNewMeasure()
        {
            // Without an XML node the mapper has no item size, so UpdateServiceValue maps no
            // tariff and logs an error.
            this.SetServiceValue(new CEnergyByTariff(), null);
            this.m_protoValue = new ModBusValue();
            m_energyByTarifMapper = new EnergyByTariffMapper(null);
        }

        /// <summary>
        /// Construct a DirisValueEaByTariffNewMeasure from a XML node.
        /// </summary>
        /// <param name="xml_node_param">XML node that contains Device Value parameters.</param>
        public DirisValueEaByTariffNewMeasure(XElement xml_node_param)
            : base(xml_node_param)
        {
            // The service value and the register holder are set after the base constructor, so
            // they replace anything the base may have set.
            this.SetServiceValue(new CEnergyByTariff(), null);
            this.m_protoValue = new ModBusValue();
            // Load Xml for ESCommuns values
            m_energyByTarifMapper = new EnergyByTariffMapper(xml_node_param);
        }
        #endregion

        #region REDEFINED METHODS

        /// <summary>
        /// Update Value
        /// </summary>
        /// <param name="cacheParam">Service Cache Parameter.</param>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            GetEnergyObject energyDelegate = new GetEnergyObject(this.GetEnergyObject);
            // The delegate decides which energy type each tariff entry becomes. Here every tariff
            // value is wrapped as CEa.
            m_energyByTarifMapper.Map(m_protoValue as ModBusValue, this.GetOrCreateServiceValue(cacheParam, typeof(CEnergyByTariff)) as CEnergyByTariff, energyDelegate);
        }

        /// <summary>
        /// Get Energy object
        /// </summary>
        /// <param name="energyValue">energy value</param>
        /// <returns>Energy object</returns>
        protected CValue GetEnergyObject(ulong energyValue)
        {
            // The value passed in is already multiplied by the mapper's scale.
            return new CEa(energyValue);
        }

        #endregion
    }
}
