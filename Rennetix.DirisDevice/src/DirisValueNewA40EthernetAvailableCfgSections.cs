/*
 * Declares which configuration sections the A-40 Ethernet variant offers, as an ordered list of
 * interface full names with short display names. The constructor reads the JbusVersionMultitariff
 * attribute from XML, and AssingAvailableCfgSection rebuilds the list in the service value. It
 * holds thirteen sections: the eleven of the A-40 list plus SMTPClient and SNTPServer.
 */
namespace Rennetix.DirisDevice
{
    using Rennetix.Services;
    using System;
    using System.Collections.Generic;
    using System.Xml.Linq;

    /// <summary>
    /// Differs from DirisValueNewA40AvailableCfgSections in its device type constant and in its two
    /// extra sections.
    /// </summary>
    public class DirisValueNewA40EthernetAvailableCfgSections : DirisValueDirisMeterAvailableCfgSections
    {
        private const string DEVICE_TYPE_NAME = "A-40Ethernet";
        private const string JBUS_VERSION_MULTITARIFF = "JbusVersionMultitariff";
        /// <summary>
        /// Stays 0 when the attribute is absent or is not a valid ushort, because TryParse writes 0
        /// on failure.
        /// </summary>
        protected ushort m_JbusVersionMultitariff;

        /// <summary>
        /// The base constructor runs first with the same node; a null node leaves the field at 0.
        /// </summary>
        public DirisValueNewA40EthernetAvailableCfgSections(XElement xml_node_param) : base(xml_node_param)
        {
            if (xml_node_param != null)
            {
                XAttribute attribute = xml_node_param.Attribute(JBUS_VERSION_MULTITARIFF);
                if (attribute == null)
                {
                    // Both early returns end the constructor where it would end anyway, so a
                    // missing attribute and an unparsable one both leave 0.
                    return;
                }
                if (!ushort.TryParse(attribute.Value, out this.m_JbusVersionMultitariff))
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Builds thirteen sections in a fixed order, Ethernet first and Commands last.
        /// </summary>
        protected override void AssingAvailableCfgSection()
        {
            // m_serviceValue must be a CAvailableCfgSections; otherwise the as-cast gives null and
            // the next line throws.
            CAvailableCfgSections serviceValue = this.m_serviceValue as CAvailableCfgSections;
            // A new list is assigned before any Add, so a second call does not keep the entries of
            // the first.
            serviceValue.ConfigurationSections = new List<ConfigurationSection>();
            IList<ConfigurationSection> configurationSections = serviceValue.ConfigurationSections;
            // Type holds the namespace-qualified interface name as a string, and Name holds the
            // short label.
            ConfigurationSection item = new ConfigurationSection
            {
                Type = typeof(ICfgSectionEthernet).FullName,
                Name = "Ethernet"
            };
            configurationSections.Add(item);
            configurationSections = serviceValue.ConfigurationSections;
            item = new ConfigurationSection
            {
                Type = typeof(ICfgSectionProductIdent).FullName,
                Name = "Product"
            };
            configurationSections.Add(item);
            configurationSections = serviceValue.ConfigurationSections;
            item = new ConfigurationSection
            {
                Type = typeof(ICfgSectionLoads).FullName,
                Name = "Loads"
            };
            configurationSections.Add(item);
            configurationSections = serviceValue.ConfigurationSections;
            item = new ConfigurationSection
            {
                Type = typeof(ICfgSectionMeasurement).FullName,
                Name = "Measurement"
            };
            configurationSections.Add(item);
            configurationSections = serviceValue.ConfigurationSections;
            item = new ConfigurationSection
            {
                Type = typeof(ICfgSectionMemory).FullName,
                Name = "Memory"
            };
            configurationSections.Add(item);
            configurationSections = serviceValue.ConfigurationSections;
            item = new ConfigurationSection
            {
                Type = typeof(ICfgSectionOutputAlarms).FullName,
                Name = "Alarms"
            };
            configurationSections.Add(item);
            configurationSections = serviceValue.ConfigurationSections;
            item = new ConfigurationSection
            {
                Type = typeof(ICfgSectionIO).FullName,
                Name = "IO"
            };
            configurationSections.Add(item);
            configurationSections = serviceValue.ConfigurationSections;
            item = new ConfigurationSection
            {
                Type = typeof(ICfgSectionMultiTariff).FullName,
                Name = "MultiTariff"
            };
            configurationSections.Add(item);
            configurationSections = serviceValue.ConfigurationSections;
            // SMTPClient comes right after MultiTariff and before Events, which moves Events one
            // place later than in the plain A-40 list.
            item = new ConfigurationSection
            {
                Type = typeof(ICfgSectionSMTPClient).FullName,
                Name = "SMTPClient"
            };
            configurationSections.Add(item);
            configurationSections = serviceValue.ConfigurationSections;
            item = new ConfigurationSection
            {
                Type = typeof(ICfgSectionQualityEvent).FullName,
                Name = "Events"
            };
            configurationSections.Add(item);
            configurationSections = serviceValue.ConfigurationSections;
            item = new ConfigurationSection
            {
                Type = typeof(ICfgSectionHMI).FullName,
                Name = "HMI"
            };
            configurationSections.Add(item);
            configurationSections = serviceValue.ConfigurationSections;
            // SNTPServer comes after HMI, so Commands stays last in the list.
            item = new ConfigurationSection
            {
                Type = typeof(ICfgSectionSNTPServer).FullName,
                Name = "SNTPServer"
            };
            configurationSections.Add(item);
            configurationSections = serviceValue.ConfigurationSections;
            item = new ConfigurationSection
            {
                Type = typeof(ICfgSectionCommands).FullName,
                Name = "Commands"
            };
            configurationSections.Add(item);
        }
    }
}
