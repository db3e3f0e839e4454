/*
 * Lists the configuration sections a Diris A-30 meter offers: three fixed sections (Network,
 * Measurement, Commands) plus one section per kind of module found in the four option slots.
 * AssingAvailableCfgSection rebuilds the list on the shared service value each time it runs. It
 * then reads the option registers over Modbus and maps each slot code to a section through
 * AddConfigurationSection, which skips any type already present. Reading the service itself is
 * handed to a base-class helper that receives this device's type name.
 */
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System.Collections.Generic;
using System.Linq;

namespace Rennetix.DirisDevice
{
    public class DirisValueA30AvailableCfgSections : DirisValueDirisMeterAvailableCfgSections
    {
        /// <summary>
        /// Four consecutive registers from 0x102 are read as option slot codes, one register per
        /// slot.
        /// </summary>
        public const int OPTIONS_START_ADDRESS = 0x102;
        public const int OPTIONS_REGISTERS_LENGTH = 4;

        /// <summary>
        /// Slot codes recognised by the module scan. Any code not matched in the switch adds no
        /// section, and that includes the memory module code.
        /// </summary>
        public const int PULSE_MODULE_OPTION = 1;
        public const int PULSE_HARMONIC_MODULE_OPTION = 3;
        public const int INPUT_OUTPUT_MODULE_OPTION = 0x20;
        public const int ANALOG_OUTPUT_MODULE_OPTION = 0x30;
        public const int MEMORY_MODULE_OPTION = 0x40;
        public const int ETHERNET_MODULE_OPTION = 0x70;

        private const string DEVICE_TYPE_NAME = "Diris A-30";

        /// <summary>
        /// Constructor
        /// </summary>
        public DirisValueA30AvailableCfgSections(System.Xml.Linq.XElement xml_node_param)
            : base(xml_node_param)
        {
        }

        /// <summary>
        /// Reads the Configuration Sections for Diris A-30
        /// </summary>
        /// <param name="s_dev_name">Name of the device</param>
        /// <param name="param">Extra parameters</param>
        /// <returns>Result of the read operation</returns>
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            return ReadServiceForcedNewDirisDevices(s_dev_name, DEVICE_TYPE_NAME);
        }

        protected override void AssingAvailableCfgSection()
        {
            var m_value = m_serviceValue as CAvailableCfgSections;

            // A new list replaces any previous one, so repeated calls do not pile up sections.
            m_value.ConfigurationSections = new List<ConfigurationSection>();

            m_value.ConfigurationSections.Add(new ConfigurationSection()
            {
                Type = typeof(ICfgSectionNetwork).FullName,
                Name = "Network"
            });

            m_value.ConfigurationSections.Add(new ConfigurationSection()
            {
                Type = typeof(ICfgSectionMeasurement).FullName,
                Name = "Measurement"

            });

            m_value.ConfigurationSections.Add(new ConfigurationSection()
            {
                Type = typeof(ICfgSectionCommands).FullName,
                Name = "Commands"
            });

            // Module sections come after the three fixed ones, in slot order. If the option read
            // returns null, only the fixed three remain.
            AddConfigSectionsForAvailableModules(Cfg, Protocol);
        }

        /// <summary>
        /// Adds the configuration sections of the modules found in the option slots
        /// </summary>
        private void AddConfigSectionsForAvailableModules(ServiceCfg Cfg, Protocol.Protocol protocol)
        {
            ushort[] data = null;
            var value = m_serviceValue as CAvailableCfgSections;
            var protoModBus = protocol as ProtocolModBus.ProtocolModBus;

            data = protoModBus.ReadOperation(OPTIONS_START_ADDRESS,
                                         OPTIONS_REGISTERS_LENGTH);

            if (data != null)
            {
                for (int iLoop = 0; iLoop < 4; iLoop++)
                {
                    switch (data[iLoop])
                    {
                        // Both pulse codes map to the same section, and AddConfigurationSection
                        // drops repeats. So slots reading 1, 3, 0x20, 0 yield PulseOutput and
                        // OutputAlarm once each.
                        case PULSE_MODULE_OPTION:
                        case PULSE_HARMONIC_MODULE_OPTION:
                            AddConfigurationSection(typeof(ICfgSectionPulseOutputs).FullName, "PulseOutput");
                            break;
                        case INPUT_OUTPUT_MODULE_OPTION:
                            AddConfigurationSection(typeof(ICfgSectionOutputAlarms).FullName, "OutputAlarm");
                            break;
                        case ANALOG_OUTPUT_MODULE_OPTION:
                            AddConfigurationSection(typeof(ICfgSectionAnalogicalOutputs).FullName, "AnalogicalOutputs");
                            break;
                        case ETHERNET_MODULE_OPTION:
                            AddConfigurationSection(typeof(ICfgSectionCommunication).FullName, "Communication");
                            break;
                    }
                }
            }
        }

        private void AddConfigurationSection(string typeFullName, string name)
        {
            var value = m_serviceValue as CAvailableCfgSections;
            // Uniqueness is checked by type full name only; the name argument is not compared.
            var count = value.ConfigurationSections.Count(sec => sec.Type == typeFullName);

            if (count == 0)
            {
                value.ConfigurationSections.Add(new ConfigurationSection()
                {
                    Type = typeFullName,
                    Name = name
                });
            }
        }
    }
}
