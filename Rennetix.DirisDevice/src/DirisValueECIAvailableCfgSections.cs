/*
 * Gives an ECI module a fixed list of five configuration sections: inputs, output, events, HMI and
 * commands. No registers are read, and UpdateServiceValue is empty, so the list does not depend on
 * the device's state. The ECI3 subclass overrides the list to add analogical inputs.
 */
using System.Xml.Linq;
using System.Collections.Generic;
using Rennetix.Protocol;
using Rennetix.Services;

namespace Rennetix.DirisDevice
{
    public class DirisValueECIAvailableCfgSections : DirisValueDirisMeterAvailableCfgSections
    {
        #region CONSTRUCTOR
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="xml_node_param"></param>
        public DirisValueECIAvailableCfgSections(XElement xml_node_param)
            : base(xml_node_param)
        {   
        }
        #endregion // CONSTRUCTOR

        #region METHODS
        /// <summary>
        /// Nothing to update
        /// </summary>
        /// <param name="cacheParam"></param>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
        }

        /// <summary>
        /// Assign available cfg section of ECI Module
        /// </summary>
        protected override void AssingAvailableCfgSection()
        {
            CAvailableCfgSections tmp = m_serviceValue as CAvailableCfgSections;
            // A new list replaces any earlier one, so repeated calls do not accumulate duplicate
            // sections.
            tmp.ConfigurationSections = new List<ConfigurationSection>();
            tmp.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(Services.ICfgSectionInputs).FullName, Name = "Inputs" });
            tmp.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(Services.ICfgSectionOutput).FullName, Name = "Output" });
            tmp.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(Services.ICfgSectionEvents).FullName, Name = "Events" });
            tmp.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(Services.ICfgSectionHMI).FullName, Name = "HMI" });
            // Commands comes last here, as it does in the Countis, A40 common and ECI3 lists.
            tmp.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(Services.ICfgSectionCommands).FullName, Name = "Commands" });
        }
        #endregion // METHODS
    }
}
