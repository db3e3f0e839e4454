using Rennetix.ProtocolModBus;
using System;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// EnergyByTariff for device excluding the common
    /// </summary>
    public class DirisValueEaPByTariffExCommon : DirisValueEaPByTariff
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DirisValueEaPByTariffExCommon"/> class.
        /// </summary>
        /// <param name="xml_node_param">The XML node param.</param>
        public DirisValueEaPByTariffExCommon(XElement xml_node_param)
            : base(xml_node_param)
        {
        }

        #region DirisValueEnergyByTariff Overrides

        /// <summary>
        /// Gets the current tariff.
        /// </summary>
        /// <param name="tariffNumber">The tariff number.</param>
        /// <returns></returns>
        protected override int GetCurrentTariff(UInt16 tariffNumber)
        {
            // cf Diris documentation no tariff is always 1
            return tariffNumber == 255 ? 1 : tariffNumber + 1;
        }

        #endregion
    }
}
