using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Diris Value EnergyByTariff by Tariff for device exluding the common that provide C_Ea
    /// </summary>
    public class DirisValueEaPByTariff : DirisValueEnergyByTariff
    {
        /// <summary>
        /// Only fixes the CEa type of each tariff entry. Register parsing and the tariff count come
        /// from the base class.
        /// </summary>
        public DirisValueEaPByTariff(XElement xml_node_param)
            : base(xml_node_param)
        {        
        }

        #region DirisValueEnergyByTariff Overrides
        
        /// <summary>
        /// Gets the value of the object reflecting the protocol value.
        /// </summary>
        /// <param name="energyValue">The energy value.</param>
        /// <returns> </returns>
        protected override CValue GetEnergyObject(UInt64 energyValue)
        {
            return new CEa(energyValue);
        } 
        #endregion
    }

}
