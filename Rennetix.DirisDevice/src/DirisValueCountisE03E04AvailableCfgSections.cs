using System;
using System.Collections.Generic;
using System.Xml.Linq;

using Rennetix.Services;
using Rennetix.Protocol;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Available Configuration Sections Value for Countis E03/E04 Devices
    /// </summary>
    public class DirisValueCountisE03E04AvailableCfgSections : DirisValueCountisAvailableCfgSections
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="xml_node_param">XML configuration node for value</param>
        public DirisValueCountisE03E04AvailableCfgSections(XElement xml_node_param)
            : base(xml_node_param)
        {
        }

        /// <summary>
        /// Implementation of the function that assigns the Configuration Sections
        /// for Countis E03/E04 devices
        /// </summary>
        protected override void AssingAvailableCfgSection()
        {
            // These devices offer only the Communication section.
            CAvailableCfgSections result = this.m_serviceValue as CAvailableCfgSections;
            result.ConfigurationSections = new List<ConfigurationSection>();
            result.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(ICfgSectionCommunication).FullName, Name = "Communication" });
        }
    }
}
