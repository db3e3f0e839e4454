/*
 * Lists the configuration sections for S1DTC devices and, like the S135 class, parses an optional
 * JbusVersionMultitariff attribute at construction. Its seven sections add Memory to the S130 set
 * but carry no MultiTariff or Events entries.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

using Rennetix.Services;
using Rennetix.Protocol;

namespace Rennetix.DirisDevice
{
    public class DirisValueS1DTCAvailableCfgSections : DirisValueDirisMeterAvailableCfgSections
    {
        private const string DEVICE_TYPE_NAME = "S1DTC";

        private const string JBUS_VERSION_MULTITARIFF = "JbusVersionMultitariff";
        /// <summary>
        /// The field stays 0 when the node or the attribute is missing, and TryParse also stores 0
        /// for text that is not numeric or lies outside 0 to 65535.
        /// </summary>
        protected UInt16 m_JbusVersionMultitariff;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="xml_node_param">XML configuration node for value</param>
        public DirisValueS1DTCAvailableCfgSections(XElement xml_node_param)
            : base(xml_node_param)
        {
            if (xml_node_param != null)
            {
                XAttribute attr = xml_node_param.Attribute(JBUS_VERSION_MULTITARIFF);
                if (attr != null)
                {
                    if (!UInt16.TryParse(attr.Value, out m_JbusVersionMultitariff))
                    {
                    }
                }
                else
                {
                }
            }
            else
            {
            }
        }

        /// <summary>
        /// Implementation of the function that assigns the Configuration Sections
        /// for S1DTC devices
        /// </summary>
        protected override void AssingAvailableCfgSection()
        {
            CAvailableCfgSections result = this.m_serviceValue as CAvailableCfgSections;
            // A new list replaces any previous one on each call, so repeated calls don't
            // accumulate entries; Memory sits between Loads and Alarms.
            result.ConfigurationSections = new List<ConfigurationSection>();
            result.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(ICfgSectionProductIdent).FullName, Name = "Product" });
            result.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(ICfgSectionNetwork).FullName, Name = "Network" });
            result.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(ICfgSectionMeasurement).FullName, Name = "Measurement" });
            result.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(ICfgSectionLoads).FullName, Name = "Loads" });
            result.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(ICfgSectionMemory).FullName, Name = "Memory" });
            result.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(ICfgSectionOutputAlarms).FullName, Name = "Alarms" });
            result.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(ICfgSectionCommands).FullName, Name = "Commands" });
        }
    }
}
