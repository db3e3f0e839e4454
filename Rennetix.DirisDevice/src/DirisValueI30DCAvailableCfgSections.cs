/*
 * Builds a fixed list of five configuration sections and stores it in the inherited service value:
 * Product, Network, Measurement, Loads and Commands, in that order. Unlike the I30 list, no
 * register is read and no Alarms section is ever added.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using Rennetix.Protocol;
using Rennetix.Services;

namespace Rennetix.DirisDevice
{
    public class DirisValueI30DCAvailableCfgSections : DirisValueDirisMeterAvailableCfgSections
    {
        //DEVICE
        private const string DEVICE_TYPE_NAME = "I30DC";

        public DirisValueI30DCAvailableCfgSections(XElement xml_node_param)
            : base(xml_node_param)
        {
        }

        /// <summary>
        /// Assings the available CFG section.
        /// </summary>
        override protected void AssingAvailableCfgSection()
        {
            // The inherited service value must be a CAvailableCfgSections. The as-cast gives null
            // otherwise.
            CAvailableCfgSections availableCfgSection = m_serviceValue as CAvailableCfgSections;

            // Each call replaces the list, so repeated calls do not pile up entries.
            availableCfgSection.ConfigurationSections = new List<ConfigurationSection>();

            // Product
            availableCfgSection.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(ICfgSectionProductIdent).FullName, Name = "Product" });

            // Network
            availableCfgSection.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(ICfgSectionNetwork).FullName, Name = "Network" });

            // Measurement
            availableCfgSection.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(ICfgSectionMeasurement).FullName, Name = "Measurement" });

            // Loads
            availableCfgSection.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(ICfgSectionLoads).FullName, Name = "Loads" });

            //Commands
            availableCfgSection.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(ICfgSectionCommands).FullName, Name = "Commands" });
        }
    }
}
