/*
 * Lists the configuration sections available for an I43, building on the DIRIS meter behaviour but
 * replacing the whole section list with a fixed one.
 */
using Rennetix.Services;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    public class DirisValueI43AvailableCfgSections : DirisValueDirisMeterAvailableCfgSections
    {
        private const string DEVICE_TYPE_NAME = "I43";

        public DirisValueI43AvailableCfgSections(XElement xml_node_param)
            : base(xml_node_param)
        {
        }

        /// <summary>
        /// m_serviceValue must be a CAvailableCfgSections for this to work. Each call discards any
        /// existing list and adds seven entries in this order: Product, Network, Measurement,
        /// Loads, Alarms, IO, Commands. Each entry pairs the full type name of its section
        /// interface with a short Name.
        /// </summary>
        protected override void AssingAvailableCfgSection()
        {
            CAvailableCfgSections available = m_serviceValue as CAvailableCfgSections;

            available.ConfigurationSections = new List<ConfigurationSection>();

            available.ConfigurationSections.Add(new ConfigurationSection() { Type = typeof(ICfgSectionProductIdent).FullName, Name = "Product" });
            available.ConfigurationSections.Add(new ConfigurationSection() { Type = typeof(ICfgSectionNetwork).FullName, Name = "Network" });
            available.ConfigurationSections.Add(new ConfigurationSection() { Type = typeof(ICfgSectionMeasurement).FullName, Name = "Measurement" });
            available.ConfigurationSections.Add(new ConfigurationSection() { Type = typeof(ICfgSectionLoads).FullName, Name = "Loads" });
            available.ConfigurationSections.Add(new ConfigurationSection() { Type = typeof(ICfgSectionOutputAlarms).FullName, Name = "Alarms" });
            available.ConfigurationSections.Add(new ConfigurationSection() { Type = typeof(ICfgSectionIO).FullName, Name = "IO" });
            available.ConfigurationSections.Add(new ConfigurationSection() { Type = typeof(ICfgSectionCommands).FullName, Name = "Commands" });
        }
    }
}
