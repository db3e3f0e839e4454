/*
 * Builds, for each meter variant, the list of configuration sections that its service value
 * exposes. Each class overrides AssingAvailableCfgSection. The override treats m_serviceValue as a
 * CAvailableCfgSections and replaces its ConfigurationSections with a new list. Each entry in that
 * list pairs an interface's full type name with a display name. The E53 variant goes on to read
 * two option registers from the meter over Modbus. It appends a pulse output section when either
 * register holds the pulse module code, and a type-name check stops that section from being added
 * twice.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Constructs DirisValueCountisE1xE2xAvailableCfgSections from provided xml element.
    /// </summary>
    public class DirisValueCountisE1xE2xAvailableCfgSections : DirisValueDirisMeterAvailableCfgSections
    {
        /// <summary>
        /// Constructs DirisValueCountisE1xE2xAvailableCfgSections from provided xml element.
        /// </summary>
        /// <param name="xml_node_param">Xml element.</param>
        public DirisValueCountisE1xE2xAvailableCfgSections(XElement xml_node_param) : base(xml_node_param) { }

        /// <summary>
        /// Assings available cfg section.
        /// </summary>
        protected override void AssingAvailableCfgSection()
        {
            // The list is rebuilt on every call, so sections added by an earlier call, such as an
            // optional module section, never carry over.
            Services.CAvailableCfgSections availableSections = m_serviceValue as Services.CAvailableCfgSections;
            availableSections.ConfigurationSections = new List<Services.ConfigurationSection>();
            availableSections.ConfigurationSections.Add(new Services.ConfigurationSection() { Type = typeof(Services.ICfgSectionDummy).FullName, Name = "Dummy" });
            availableSections.ConfigurationSections.Add(new Services.ConfigurationSection() { Type = typeof(Services.ICfgSectionCommands).FullName, Name = "Commands" });
        }

    }

    /// <summary>
    /// Constructs DirisValueCountisE53AvailableCfgSections from provided xml element.
    /// </summary>
    public class DirisValueCountisE53AvailableCfgSections : DirisValueCountisAvailableCfgSections
    {
        /// <summary>
        /// First register of the option block read from the device when the E53 section list is
        /// built.
        /// </summary>
        public const int OPTIONS_START_ADDRESS = 0x9D02;
        /// <summary>
        /// Number of option words read, and the loop bound in AddConfigSectionsForAvailableModules,
        /// so each word read is inspected once.
        /// </summary>
        public const int OPTIONS_REGISTERS_LENGTH = 2;
        /// <summary>
        /// An option word equal to this code adds the PulseOutput section; any other word is
        /// ignored.
        /// </summary>
        public const int PULSE_MODULE_OPTION = 0x0000;

        /// <summary>
        /// Constructs DirisValueCountisE53AvailableCfgSections from provided xml element.
        /// </summary>
        /// <param name="xml_node_param">Xml element.</param>
        public DirisValueCountisE53AvailableCfgSections(XElement xml_node_param) : base(xml_node_param) { }

        /// <summary>
        /// Assings available cfg section.
        /// </summary>
        protected override void AssingAvailableCfgSection()
        {
            // The three fixed sections are added first, and the device-dependent sections are
            // appended after them.
            Services.CAvailableCfgSections availableSections = m_serviceValue as Services.CAvailableCfgSections;
            availableSections.ConfigurationSections = new List<Services.ConfigurationSection>();
            availableSections.ConfigurationSections.Add(new Services.ConfigurationSection() { Type = typeof(Services.ICfgSectionNetwork).FullName, Name = "Network" });
            availableSections.ConfigurationSections.Add(new Services.ConfigurationSection() { Type = typeof(Services.ICfgSectionMeasurement).FullName, Name = "Measurement" });
            availableSections.ConfigurationSections.Add(new Services.ConfigurationSection() { Type = typeof(Services.ICfgSectionCommands).FullName, Name = "Commands" });

            //READ AVAILABLEOPTIONS
            AddConfigSectionsForAvailableModules(Cfg, Protocol);
        }

        /// <summary>
        /// Reads available options and adds proper configuration sections.
        /// </summary>
        /// <param name="Cfg">ServiceCfg.</param>
        /// <param name="protocol">Protocol</param>
        private void AddConfigSectionsForAvailableModules(Protocol.ServiceCfg Cfg, Protocol.Protocol protocol)
        {
            ushort[] regVal = null;
            Services.CAvailableCfgSections availableSections = m_serviceValue as Services.CAvailableCfgSections;
            ProtocolModBus.ProtocolModBus arProt = protocol as ProtocolModBus.ProtocolModBus;
            // The third argument is passed as null. A null result is handled below as a failed
            // read.
            regVal = arProt.ReadOperation(OPTIONS_START_ADDRESS, OPTIONS_REGISTERS_LENGTH, null);

            // When the read fails, only the three fixed sections remain and no error is reported
            // from here.
            if (regVal != null)
            {
                for (int i = 0; i < OPTIONS_REGISTERS_LENGTH; i++)
                {
                    // For example, words {0x0000, 0x0005} add PulseOutput once from the first
                    // word. Words {0x0000, 0x0000} match twice, but AddConfigurationSection keeps
                    // a single entry.
                    switch (regVal[i])
                    {
                        case PULSE_MODULE_OPTION:
                            AddConfigurationSection(typeof(Services.ICfgSectionPulseOutputs).FullName, "PulseOutput");
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        private void AddConfigurationSection(string typeFullName, string name)
        {
            Services.CAvailableCfgSections availableSections = m_serviceValue as Services.CAvailableCfgSections;
            // Existing entries are matched on the type full name only; the display name plays no
            // part in the duplicate check.
            int num = availableSections.ConfigurationSections.Count(sec => sec.Type == typeFullName);
            if (num == 0)
                availableSections.ConfigurationSections.Add(new Services.ConfigurationSection() { Type = typeFullName, Name = name });
        }
    }

    /// <summary>
    /// Constructs DirisValueCountisE63AvailableCfgSections from provided xml element.
    /// </summary>
    public class DirisValueCountisE63AvailableCfgSections : DirisValueCountisAvailableCfgSections
    {
        /// <summary>
        /// Constructs DirisValueCountisE63AvailableCfgSections from provided xml element.
        /// </summary>
        /// <param name="xml_node_param">Xml element.</param>
        public DirisValueCountisE63AvailableCfgSections(XElement xml_node_param) : base(xml_node_param) { }

        /// <summary>
        /// Assings available cfg section.
        /// </summary>
        protected override void AssingAvailableCfgSection()
        {
            Services.CAvailableCfgSections availableSections = m_serviceValue as Services.CAvailableCfgSections;
            availableSections.ConfigurationSections = new List<Services.ConfigurationSection>();
            // The E63 list is fixed and does not read anything from the device.
            availableSections.ConfigurationSections.Add(new Services.ConfigurationSection() { Type = typeof(Services.ICfgSectionMeasurement).FullName, Name = "Measurement" });
            availableSections.ConfigurationSections.Add(new Services.ConfigurationSection() { Type = typeof(Services.ICfgSectionCommands).FullName, Name = "Commands" });
        }
    }
}
