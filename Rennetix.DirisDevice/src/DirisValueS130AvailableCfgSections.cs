/*
 * Lists the configuration sections offered for S130 devices. AssingAvailableCfgSection fills the
 * CAvailableCfgSections held in m_serviceValue with six entries, each pairing an interface's full
 * type name with a name. Unlike the S135 list, it has no Memory, MultiTariff or Events entries.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

using Rennetix.Services;
using Rennetix.Protocol;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Available Configuration Sections Value for Diris S130 Devices
    /// </summary>
    public class DirisValueS130AvailableCfgSections : DirisValueDirisMeterAvailableCfgSections
    {
        private const string DEVICE_TYPE_NAME = "S130";

        private const Int32 JBUS_VERSION_ADDRESS = 50006;
        private const Int32 JBUS_VERSION_SYSTEM_ALARMS = 22;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="xml_node_param">XML configuration node for value</param>
        public DirisValueS130AvailableCfgSections(XElement xml_node_param) : base(xml_node_param) { }

        /// <summary>
        /// Implementation of the function that assigns the Configuration Sections
        /// for S130 devices
        /// </summary>
        protected override void AssingAvailableCfgSection()
        {
            CAvailableCfgSections result = this.m_serviceValue as CAvailableCfgSections;
            // Each call builds a fresh list that replaces the old one, so repeated calls don't
            // pile up duplicates; entries keep the order in which they are added.
            result.ConfigurationSections = new List<ConfigurationSection>();
            result.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(ICfgSectionProductIdent).FullName, Name = "Product" });
            result.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(ICfgSectionNetwork).FullName, Name = "Network" });
            result.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(ICfgSectionMeasurement).FullName, Name = "Measurement" });
            result.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(ICfgSectionLoads).FullName, Name = "Loads" });
            result.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(ICfgSectionOutputAlarms).FullName, Name = "Alarms" });
            result.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(ICfgSectionCommands).FullName, Name = "Commands" });
        }
    }
}
