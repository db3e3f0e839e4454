using Rennetix.ProtocolModBus;
using System;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// A tariff reader whose registers count in units of 10 Wh instead of the base class's 1000.
    /// </summary>
    public class DirisValueEaP10WhByTariff : DirisValueEaPByTariff
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DirisValueEaP10WhByTariff"/> class.
        /// </summary>
        /// <param name="xml_node_param">The XML node param.</param>
        public DirisValueEaP10WhByTariff(XElement xml_node_param)
            : base(xml_node_param)
        {
        }

        #region DirisValueEnergyByTariff Overrides

        /// <summary>
        /// Gets the multiplier of the energy value.
        /// Example: if modusV3 return energy in Wh the multiplier will be 10 to display Wh * 10
        /// </summary>
        /// <returns></returns>
        protected override UInt32 GetMultiplier()
        {
            // For example, a raw value of 42 becomes 420 Wh.
            return 10;
        }

        #endregion
    }
}
