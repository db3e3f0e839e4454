/*
 * Gives a Countis meter a fixed list of three configuration sections: network, measurement and
 * commands. Nothing is read from the device, so the list is the same whatever modules are fitted.
 */
using System.Xml.Linq;
using System.Collections.Generic;
using Rennetix.Protocol;
using Rennetix.Services;

namespace Rennetix.DirisDevice
{
    public class DirisValueCountisAvailableCfgSections : DirisValueDirisMeterAvailableCfgSections
    {
        #region CONSTRUCTOR
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="xml_node_param"></param>
        public DirisValueCountisAvailableCfgSections(XElement xml_node_param)
            : base(xml_node_param)
        {
        }
        #endregion // CONSTRUCTOR

        #region METHODS
        /// <summary>
        /// Assign available cfg section of DIRIS Meter
        /// Network, Measurement & Commands
        /// </summary>
        protected override void AssingAvailableCfgSection()
        {
            CAvailableCfgSections tmp = m_serviceValue as CAvailableCfgSections;
            // A new list replaces any previous one, so repeated calls rebuild the three entries
            // instead of accumulating them.
            tmp.ConfigurationSections = new List<ConfigurationSection>();
            // The order of the Add calls sets the order in which the sections appear in the list.
            tmp.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(Services.ICfgSectionNetwork).FullName, Name = "Network" });
            tmp.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(Services.ICfgSectionMeasurement).FullName, Name = "Measurement" });
            tmp.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(Services.ICfgSectionCommands).FullName, Name = "Commands" });
        }
        #endregion // METHODS
    }
}
