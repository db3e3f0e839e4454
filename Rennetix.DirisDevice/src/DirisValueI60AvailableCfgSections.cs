/*
 * Builds the settings section list for the I60 model by overriding the list step of the shared
 * meter base. The constructor hands the XML node to the base and reads nothing itself. The list is
 * stored in the service value held by the base, which must be a CAvailableCfgSections when the
 * method runs.
 */
using System;
using System.Collections.Generic;
using Rennetix.Protocol;
using System.Xml.Linq;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System.Xml.Schema;
using Rennetix.Driver;
using Rennetix.Device;
using Rennetix.DCSDataAccessLayer;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Settings sections offered by the I60 model: a fixed list with no Memory, IO, multi-tariff or
    /// Events sections and no version check.
    /// </summary>
    public class DirisValueI60AvailableCfgSections : DirisValueDirisMeterAvailableCfgSections
    {
        private const string DEVICE_TYPE_NAME = "I60";
        /// <summary>
        /// Unlike the I45 and I61 classes, no Jbus version attribute is read, so nothing here
        /// depends on the device.
        /// </summary>
        public DirisValueI60AvailableCfgSections(XElement xml_node_param)
            : base(xml_node_param)
        {
        }
        /// <summary>
        /// Replaces any earlier list on every call.
        /// </summary>
        protected override void AssingAvailableCfgSection()
        {
            // If the base service value is another type, the cast yields null and the next line
            // throws.
            CAvailableCfgSections availablecfgsctn = m_serviceValue as CAvailableCfgSections;
            availablecfgsctn.ConfigurationSections = new List<ConfigurationSection>();     
            // The six entries keep the same relative order as in the I45 list, which controls
            // their display order.
            availablecfgsctn.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(ICfgSectionProductIdent).FullName, Name = "Product" });
            availablecfgsctn.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(ICfgSectionNetwork).FullName, Name = "Network" });
            availablecfgsctn.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(ICfgSectionMeasurement).FullName, Name = "Measurement" });
            availablecfgsctn.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(ICfgSectionLoads).FullName, Name = "Loads" });
            availablecfgsctn.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(ICfgSectionOutputAlarms).FullName, Name = "Alarms" });
            availablecfgsctn.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(ICfgSectionCommands).FullName, Name = "Commands" });
        }
    }
}
