/*
 * Builds the list of configuration sections offered for the I45 device. The constructor reads an
 * optional XML attribute into m_JbusVersionMultitariff; the constructor body leaves it at 0 when
 * the node is null, the attribute is absent or the text does not parse. AssingAvailableCfgSection
 * later replaces the section list on the service value with a fixed, ordered set. It includes
 * MultiTariff, between IO and Events, only when CheckTheAvailablityByJBusVersion accepts Cfg,
 * Protocol and that stored version.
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
    public class DirisValueI45AvailableCfgSections : DirisValueDirisMeterAvailableCfgSections
    {
        private const string DEVICE_TYPE_NAME = "I45";
        private const string JBUS_VERSION_MULTITARIFF = "JbusVersionMultitariff";       
        /// <summary>
        /// Version value handed to the multi-tariff availability check. For example, "300" stores
        /// 300, while "-1" or "70000" fail the parse and leave 0.
        /// </summary>
        protected ushort m_JbusVersionMultitariff;
        public DirisValueI45AvailableCfgSections(XElement xml_node_param)
            : base(xml_node_param)
        {            
            if (null != xml_node_param)
            {
                XAttribute jattribut = xml_node_param.Attribute(JBUS_VERSION_MULTITARIFF);
                if(null != jattribut)
                {
                    // On failure TryParse writes 0 into the field, so a malformed attribute
                    // behaves like a missing one.
                    if(!UInt16.TryParse(jattribut.Value,out m_JbusVersionMultitariff))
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
            // m_serviceValue must hold a CAvailableCfgSections; otherwise the as-cast gives null
            // and the next line throws NullReferenceException.
            CAvailableCfgSections availablecfgsctn = m_serviceValue as CAvailableCfgSections;
            // A new list is assigned on each call, so calling this again rebuilds the sections
            // instead of appending duplicates.
            availablecfgsctn.ConfigurationSections = new List<ConfigurationSection>();
            // Each entry pairs the namespace-qualified name of a section interface with a short
            // name. Entries are appended in the order written here.
            availablecfgsctn.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(ICfgSectionProductIdent).FullName, Name = "Product" });
            availablecfgsctn.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(ICfgSectionNetwork).FullName, Name = "Network" });
            availablecfgsctn.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(ICfgSectionMeasurement).FullName, Name = "Measurement" });
            availablecfgsctn.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(ICfgSectionLoads).FullName, Name = "Loads" });
            availablecfgsctn.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(ICfgSectionMemory).FullName, Name = "Memory" });
            availablecfgsctn.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(ICfgSectionOutputAlarms).FullName, Name = "Alarms" });
            availablecfgsctn.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(ICfgSectionIO).FullName, Name = "IO" });
            // The result of this check alone decides whether MultiTariff appears; every other
            // section is added unconditionally.
            if (DirisValueCommonUtilityFunctions.CheckTheAvailablityByJBusVersion(Cfg, Protocol, m_JbusVersionMultitariff))
            {
                availablecfgsctn.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(ICfgSectionMultiTariff).FullName, Name = "MultiTariff" });
            }
            availablecfgsctn.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(ICfgSectionQualityEvent).FullName, Name = "Events" });
            availablecfgsctn.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(ICfgSectionCommands).FullName, Name = "Commands" });
        }
    }
}
