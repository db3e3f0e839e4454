/*
 * Builds the I61 configuration-section list in the same way as the I45 class, reading the same
 * optional version attribute in the constructor. The list is shorter: it has no IO or Events
 * entries. It runs Product, Network, Measurement, Loads, Memory and Alarms, then MultiTariff when
 * the version check passes, and ends with Commands.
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

namespace Rennetix.DirisDevice
{
    public class DirisValueI61AvailableCfgSections : DirisValueDirisMeterAvailableCfgSections
    {
        private const string DEVICE_TYPE_NAME = "I61";
        private const string JBUS_VERSION_MULTITARIFF = "JbusVersionMultitariff";
        /// <summary>
        /// Stays 0 unless the attribute text parses as an unsigned 16-bit number, for example "512"
        /// stores 512.
        /// </summary>
        protected ushort m_JbusVersionMultitariff;
        public DirisValueI61AvailableCfgSections(XElement xml_node_param)
            : base(xml_node_param)
        {            
            if (null != xml_node_param)
            {
                XAttribute jattribut = xml_node_param.Attribute(JBUS_VERSION_MULTITARIFF);
                if (null != jattribut)
                {                    
                    // A failed parse sets the field to 0, matching the case where the attribute is
                    // absent.
                    if (!UInt16.TryParse(jattribut.Value, out m_JbusVersionMultitariff))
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
        protected override void AssingAvailableCfgSection()
        {
            // The as-cast yields null if m_serviceValue is not a CAvailableCfgSections, and the
            // next line then throws.
            CAvailableCfgSections availablecfgsctn = m_serviceValue as CAvailableCfgSections;
            // Assigning a fresh list makes repeated calls idempotent rather than cumulative.
            availablecfgsctn.ConfigurationSections = new List<ConfigurationSection>();
            availablecfgsctn.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(ICfgSectionProductIdent).FullName, Name = "Product" });
            availablecfgsctn.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(ICfgSectionNetwork).FullName, Name = "Network" });
            availablecfgsctn.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(ICfgSectionMeasurement).FullName, Name = "Measurement" });
            availablecfgsctn.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(ICfgSectionLoads).FullName, Name = "Loads" });
            availablecfgsctn.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(ICfgSectionMemory).FullName, Name = "Memory" });
            availablecfgsctn.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(ICfgSectionOutputAlarms).FullName, Name = "Alarms" });            
            // When this returns false, the list holds seven sections and Commands directly follows
            // Alarms.
            if (DirisValueCommonUtilityFunctions.CheckTheAvailablityByJBusVersion(Cfg, Protocol, m_JbusVersionMultitariff))
            {
                availablecfgsctn.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(ICfgSectionMultiTariff).FullName, Name = "MultiTariff" });
            }
            availablecfgsctn.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(ICfgSectionCommands).FullName, Name = "Commands" });
        }
    }
}
