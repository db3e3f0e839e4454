/*
 * Gives an ECI3 module a fixed list of six configuration sections. It keeps the entries of the ECI
 * list and inserts an analogical inputs section right after Inputs. No registers are read.
 */
using System.Xml.Linq;
using System.Collections.Generic;
using Rennetix.Protocol;
using Rennetix.Services;

namespace Rennetix.DirisDevice
{
    public class DirisValueECI3AvailableCfgSections : DirisValueECIAvailableCfgSections
    {
        #region CONSTRUCTOR
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="xml_node_param"></param>
        public DirisValueECI3AvailableCfgSections(XElement xml_node_param)
            : base(xml_node_param)
        {   
        }
        #endregion // CONSTRUCTOR

        #region METHODS
        /// <summary>
        /// Assign available cfg section of ECI Module
        /// </summary>
        protected override void AssingAvailableCfgSection()
        {
            CAvailableCfgSections tmp = m_serviceValue as CAvailableCfgSections;
            // The base override is not called, so the new list holds only the six entries added
            // here.
            tmp.ConfigurationSections = new List<ConfigurationSection>();
            tmp.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(Services.ICfgSectionInputs).FullName, Name = "Inputs" });
            // This is the only entry that differs from the ECI base list; its display name
            // contains a space.
            tmp.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(Services.ICfgSectionAnalogicalInputs).FullName, Name = "Analogic Inputs" });
            tmp.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(Services.ICfgSectionOutput).FullName, Name = "Output" });
            tmp.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(Services.ICfgSectionEvents).FullName, Name = "Events" });
            tmp.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(Services.ICfgSectionHMI).FullName, Name = "HMI" });
            tmp.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(Services.ICfgSectionCommands).FullName, Name = "Commands" });
        }
        #endregion // METHODS
    }
}
