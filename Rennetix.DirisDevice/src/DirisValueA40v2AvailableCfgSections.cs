/*
 * Builds the list of configuration sections the device offers: three fixed sections always come
 * first, then more are added from module codes read over Modbus from four option registers.
 * AssingAvailableCfgSection replaces the section list on the shared service value, adds the fixed
 * entries and then calls AddConfigSectionsForAvailableModules. That method maps each register's
 * code to a section and passes it to AddConfigurationSection, which adds an entry only when none
 * of the same type is already listed. The list therefore holds at most one entry per section type.
 */
using System.Xml.Linq;
using Rennetix.ProtocolModBus;
using Rennetix.Protocol;
using Rennetix.Services;
using System.Collections.Generic;
using System.Linq;

namespace Rennetix.DirisDevice
{
    public class DirisValueA40v2AvailableCfgSections : DirisValueDirisMeterAvailableCfgSections
    {
        /// <summary>
        /// First register of the option block; together with OPTIONS_REGISTERS_LENGTH the read
        /// covers 0x0102 to 0x0105, one module code per register.
        /// </summary>
        public const int OPTIONS_START_ADDRESS = 0x0102;
        public const int OPTIONS_REGISTERS_LENGTH = 4;

        /// <summary>
        /// Module codes compared against each option register; a code not listed here adds no
        /// section.
        /// </summary>
        public const int PULSE_MODULE_OPTION = 1;
        public const int PULSE_HARMONIC_MODULE_OPTION = 3;
        public const int INPUT_OUTPUT_MODULE_OPTION = 32;
        public const int ANALOG_OUTPUT_MODULE_OPTION = 48;
        public const int MEMORY_MODULE_OPTION = 64; // Quality and event DATA
        public const int ETHERNET_MODULE_OPTION = 112;
        

        public DirisValueA40v2AvailableCfgSections(XElement xml_node_param)
            : base(xml_node_param)
        {
        }

        /// <summary>
        /// Starts from a new, empty list on every call, so sections from an earlier call do not
        /// linger; the fixed three come first, followed by module sections in register order.
        /// </summary>
        protected override void AssingAvailableCfgSection()
        {
            CAvailableCfgSections servval = (m_serviceValue as CAvailableCfgSections);

            servval.ConfigurationSections = new List<ConfigurationSection>();

            servval.ConfigurationSections.Add(new ConfigurationSection()
            {
                Type = typeof(ICfgSectionNetwork).FullName,
                Name = "Network",
            });
            servval.ConfigurationSections.Add(new ConfigurationSection()
            {
                Type = typeof(ICfgSectionMeasurement).FullName,
                Name = "Measurement",
            });
            servval.ConfigurationSections.Add(new ConfigurationSection()
            {
                Type = typeof(ICfgSectionCommands).FullName,
                Name = "Commands",
            });

            AddConfigSectionsForAvailableModules(Cfg, Protocol);
        }

        private void AddConfigSectionsForAvailableModules(ServiceCfg Cfg, Protocol.Protocol protocol)
        {
            ushort[] values = null;
            CAvailableCfgSections cfgsections = (m_serviceValue as CAvailableCfgSections);
            ProtocolModBus.ProtocolModBus protoMdbs = protocol as ProtocolModBus.ProtocolModBus;

            // When the read returns null, no module section is added and the list keeps only the
            // three fixed sections.
            values = protoMdbs.ReadOperation(OPTIONS_START_ADDRESS, OPTIONS_REGISTERS_LENGTH);

            if (values != null)
            {
                // Indexes values up to 3, so the read must return at least
                // OPTIONS_REGISTERS_LENGTH entries.
                for (int ind = 0; ind < OPTIONS_REGISTERS_LENGTH; ind++)
                {
                    switch (values[ind])
                    {
                        case PULSE_MODULE_OPTION:
                            AddConfigurationSection(typeof(ICfgSectionPulseOutputs).FullName, "PulseOutput");
                            break;
                        // Maps to the same section type as PULSE_MODULE_OPTION; if the registers
                        // hold both 1 and 3, the duplicate check in AddConfigurationSection keeps
                        // a single PulseOutput entry.
                        case PULSE_HARMONIC_MODULE_OPTION:
                            AddConfigurationSection(typeof(ICfgSectionPulseOutputs).FullName, "PulseOutput");
                            break;
                        case INPUT_OUTPUT_MODULE_OPTION:
                            AddConfigurationSection(typeof(ICfgSectionOutputAlarms).FullName, "OutputAlarm");
                            break;
                        case ANALOG_OUTPUT_MODULE_OPTION:
                            AddConfigurationSection(typeof(ICfgSectionAnalogicalOutputs).FullName, "AnalogicalOutputs");
                            break;
                        case MEMORY_MODULE_OPTION:
                            AddConfigurationSection(typeof(ICfgSectionQualityEvent).FullName, "Quality");
                            break;
                        case ETHERNET_MODULE_OPTION:
                            AddConfigurationSection(typeof(ICfgSectionCommunication).FullName, "Communication");
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        private void AddConfigurationSection(string typeFullName, string name)
        {
            CAvailableCfgSections cfgsections = (m_serviceValue as CAvailableCfgSections);
            // Matches on the type name only, not on the display name, so a second request for a
            // type already listed is ignored even when it carries another name.
            int count = cfgsections.ConfigurationSections.Count(sec => sec.Type == typeFullName);

            if (count == 0)
            {
                cfgsections.ConfigurationSections.Add(new ConfigurationSection()
                        {
                            Type = typeFullName,
                            Name = name,
                        });
            }
        }
    }
}
