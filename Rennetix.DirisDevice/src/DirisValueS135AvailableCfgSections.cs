/*
 * Lists the nine configuration sections for S135 devices and reads an optional
 * JbusVersionMultitariff attribute into m_JbusVersionMultitariff at construction. The base
 * constructor runs first, then the attribute is parsed. The list built by
 * AssingAvailableCfgSection does not depend on that field and always includes MultiTariff and
 * Events.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

using Rennetix.Services;
using Rennetix.Protocol;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Available Configuration Sections Value for Diris S135 Devices
    /// </summary>
    public class DirisValueS135AvailableCfgSections : DirisValueDirisMeterAvailableCfgSections
    {
        private const string DEVICE_TYPE_NAME = "S135";

        private const string JBUS_VERSION_MULTITARIFF = "JbusVersionMultitariff";
        /// <summary>
        /// The field stays 0 when the node or the attribute is missing, and TryParse also stores 0
        /// for text that is not numeric or lies outside 0 to 65535, so 0 covers every failure.
        /// </summary>
        protected UInt16 m_JbusVersionMultitariff;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="xml_node_param">XML configuration node for value</param>
        public DirisValueS135AvailableCfgSections(XElement xml_node_param) : base(xml_node_param) {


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
        /// for S135 devices
        /// </summary>
        protected override void AssingAvailableCfgSection()
        {
            CAvailableCfgSections result = this.m_serviceValue as CAvailableCfgSections;
            // A new list replaces any previous one on each call. Compared with the S130 list,
            // Memory comes after Loads, and MultiTariff and Events come after Alarms.
            result.ConfigurationSections = new List<ConfigurationSection>();
            result.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(ICfgSectionProductIdent).FullName, Name = "Product" });
            result.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(ICfgSectionNetwork).FullName, Name = "Network" });
            result.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(ICfgSectionMeasurement).FullName, Name = "Measurement" });
            result.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(ICfgSectionLoads).FullName, Name = "Loads" });
            result.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(ICfgSectionMemory).FullName, Name = "Memory" });
            result.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(ICfgSectionOutputAlarms).FullName, Name = "Alarms" });
            result.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(ICfgSectionMultiTariff).FullName, Name = "MultiTariff" });
            result.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(ICfgSectionQualityEvent).FullName, Name = "Events" });
            result.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(ICfgSectionCommands).FullName, Name = "Commands" });
        }
    }
}
