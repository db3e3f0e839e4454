/*
 * Builds the list of configuration sections offered for a Diris A60 meter. Three fixed sections
 * (Network, Measurement, Commands) are always added first. One more section is then added for each
 * recognised option module code found in the four Modbus registers starting at 0x102.
 * AssingAvailableCfgSection rebuilds the list held by m_serviceValue and then hands off to
 * AddConfigSectionsForAvailableModules, which maps each slot code to a section type. Every
 * addition goes through AddConfigurationSection, which drops repeats by type name.
 * ReadServiceForced delegates to the base helper, passing this meter's type name.
 */
using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    public class DirisValueA60AvailableCfgSections : DirisValueDirisMeterAvailableCfgSections
    {
        /// <summary>
        /// Register 0x102 is the first of four option slots (0x102 to 0x105), and each slot
        /// register holds a code for the module fitted there.
        /// </summary>
        public const int OPTIONS_START_ADDRESS = 0x102;  // 1st option module address
        public const int OPTIONS_REGISTERS_LENGTH = 4;   // 1 register per module x 4 modules

        /// <summary>
        /// Slot codes understood by the switch below; a slot holding any other value, including 0,
        /// adds no section.
        /// </summary>
        public const int PULSE_MODULE_OPTION = 1;
        public const int PULSE_HARMONIC_MODULE_OPTION = 3;
        public const int INPUT_OUTPUT_MODULE_OPTION = 32;
        public const int ANALOG_OUTPUT_MODULE_OPTION = 48;
        public const int MEMORY_MODULE_OPTION = 64;
        public const int ETHERNET_MODULE_OPTION = 112;

        /// <summary>
        /// Type name handed to the shared base read routine so it can identify this meter model.
        /// </summary>
        const string DEVICE_TYPE_NAME = "Diris A60";

        public DirisValueA60AvailableCfgSections(XElement xml_node_param)
            : base(xml_node_param)
        {
        }

        /// <summary>
        /// The param argument is not used; the whole read is done by the base helper using this
        /// meter's type name.
        /// </summary>
        public override ICmdResult ReadServiceForced(String s_dev_name, object param)
        {
            return ReadServiceForcedNewDirisDevices(s_dev_name, DEVICE_TYPE_NAME);
        }

        protected override void AssingAvailableCfgSection()
        {
            var AvailCfgSection = (CAvailableCfgSections)m_serviceValue;
            // The list is replaced, not appended to, so each rebuild starts from the three fixed
            // sections and no module section from an earlier read survives.
            AvailCfgSection.ConfigurationSections = new List<ConfigurationSection>();

            AvailCfgSection.ConfigurationSections.Add(new ConfigurationSection()
            {
                Type = typeof(ICfgSectionNetwork).FullName,
                Name = "Network"
            });

            AvailCfgSection.ConfigurationSections.Add(new ConfigurationSection()
            {
                Type = typeof(ICfgSectionMeasurement).FullName,
                Name = "Measurement"
            });
            AvailCfgSection.ConfigurationSections.Add(new ConfigurationSection()
            {
                Type = typeof(ICfgSectionCommands).FullName,
                Name = "Commands"
            });

            // Cfg and Protocol are inherited members; module sections are added after the fixed
            // ones, so they always follow them in the list.
            AddConfigSectionsForAvailableModules(Cfg, Protocol);               // verify if we have more information to send in this sendSection
        }
        /// <summary>
        /// Get available configuration section modules
        /// </summary>
        /// <param name="Cfg"></param>
        /// <param name="protocol"></param>
        void AddConfigSectionsForAvailableModules(ServiceCfg Cfg, Protocol.Protocol protocol)
        {
            ushort[] config = null;
            var AvailCfgSection = (CAvailableCfgSections)m_serviceValue;

            // The cast throws InvalidCastException if the protocol is not Modbus; a null read
            // leaves only the three fixed sections.
            config = ((ProtocolModBus.ProtocolModBus)protocol).ReadOperation(OPTIONS_START_ADDRESS, OPTIONS_REGISTERS_LENGTH);
            if (config != null)
            {
                for (int i = 0; i < OPTIONS_REGISTERS_LENGTH; i++)
                {
                    // Codes 1 and 3 both give the pulse output section, so slots {1, 3, 0, 64}
                    // yield PulseOutput once (the second is skipped as a duplicate) plus Quality,
                    // five sections in all.
                    switch (config[i])
                    {
                        case PULSE_MODULE_OPTION:
                            AddConfigurationSection(typeof(ICfgSectionPulseOutputs).FullName, "PulseOutput");
                            break;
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
                    }
                }
            }
        }
        /// <summary>
        /// Add a new configuration section
        /// </summary>
        /// <param name="typeFullName"></param>
        /// <param name="name"></param>
        void AddConfigurationSection(string typeFullName, string name)
        {
            var AvailCfgSection = (CAvailableCfgSections)m_serviceValue;
            // Duplicates are detected by Type only, so a second module of the same kind never adds
            // a second entry, whatever its Name.
            if (AvailCfgSection.ConfigurationSections.Count(sec => sec.Type == typeFullName) == 0)
                AvailCfgSection.ConfigurationSections.Add(new ConfigurationSection() { Type = typeFullName, Name = name });
        }
    }
}
