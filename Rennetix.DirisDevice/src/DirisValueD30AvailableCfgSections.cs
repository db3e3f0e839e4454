/*
 * Lists the configuration sections offered for this device type: product identification, HMI and
 * commands. The override replaces the section list with these three entries, and each entry names
 * its interface by full type name.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using Rennetix.Device;
using Rennetix.ProtocolModBus;
using Rennetix.Services;

namespace Rennetix.DirisDevice
{ 
    public class DirisValueD30AvailableCfgSections : DirisValueDirisMeterAvailableCfgSections
    {
        public DirisValueD30AvailableCfgSections(XElement xml_node_param)
            : base(xml_node_param)
        {
        }

        /// <summary>
        /// A new list is made on each call, so repeated calls never add duplicates.
        /// </summary>
        protected override void AssingAvailableCfgSection() 
        {
            CAvailableCfgSections avCfgSect = m_serviceValue as CAvailableCfgSections;
            avCfgSect.ConfigurationSections = new List<ConfigurationSection>();
            avCfgSect.ConfigurationSections.Add(new ConfigurationSection() { Type = typeof(ICfgSectionProductIdent).FullName, Name = "Product" });
            avCfgSect.ConfigurationSections.Add(new ConfigurationSection() { Type = typeof(ICfgSectionHMI).FullName, Name = "HMI" });
            avCfgSect.ConfigurationSections.Add(new ConfigurationSection() { Type = typeof(ICfgSectionCommands).FullName, Name = "Commands" });
        }
    }
}
