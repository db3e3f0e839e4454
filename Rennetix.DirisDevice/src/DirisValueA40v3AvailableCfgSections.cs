/*
 * Builds the list of configuration sections offered by a Diris A40 device. Three common sections
 * (network, measurement and commands) are always added. Four option registers are then read over
 * Modbus, and each register whose value matches a known module code adds the section for that
 * module. AddConfigurationSection skips any section type that is already listed, so the pulse and
 * pulse-harmonic modules together give one PulseOutput entry. AssingAvailableCfgSection creates
 * the list, and the other helpers append to it, so it has to run first.
 */
using System.Linq;
using System.Xml.Linq;
using System.Collections.Generic;
using Rennetix.ProtocolModBus;
using Rennetix.Protocol;
using Rennetix.Services;

namespace Rennetix.DirisDevice
{
    public class DirisValueA40v3AvailableCfgSections : DirisValueDirisMeterAvailableCfgSections
    {
        #region CONSTANTS
        /// <summary>
        /// The options block starts at register 258 and spans OPTIONS_REGISTERS_LENGTH registers.
        /// Each of those registers holds one value that is compared against the module codes below.
        /// </summary>
        public const int OPTIONS_START_ADDRESS = 258;
        public const int OPTIONS_REGISTERS_LENGTH = 4;
        /// <summary>
        /// The module codes 1 and 3 both map to the same PulseOutput section.
        /// </summary>
        public const int PULSE_MODULE_OPTION = 1;
        public const int PULSE_HARMONIC_MODULE_OPTION = 3;
        public const int INPUT_OUTPUT_MODULE_OPTION = 32;
        public const int ANALOG_OUTPUT_MODULE_OPTION = 48;
        public const int MEMORY_MODULE_OPTION = 64;
        public const int ETHERNET_MODULE_OPTION = 112;
        /// <summary>
        /// Passed as the device type name to the base helper ReadServiceForcedNewDirisDevices.
        /// </summary>
        private const string DEVICE_TYPE_NAME = "Diris A40";
        #endregion // CONSTANTS

        #region CONSTRUCTOR
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="xml_node_param"></param>
        public DirisValueA40v3AvailableCfgSections(XElement xml_node_param)
            : base(xml_node_param)
        {
        }
        #endregion // CONSTRUCTOR

        #region METHODS
        /// <summary>
        /// Read the available configuration sections of the device
        /// Read forced even if the protocol is not connected
        /// </summary>
        /// <param name="s_dev_name"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            // The param argument is not forwarded; the helper receives the device type name
            // instead.
            return ReadServiceForcedNewDirisDevices(s_dev_name, DEVICE_TYPE_NAME);
        }

        /// <summary>
        /// Assign available cfg section of DIRIS Meter
        /// Assign common sections (Network, Measurement & Commands)
        /// and device-depedent configuration sections 
        /// </summary>
        protected override void AssingAvailableCfgSection()
        {
            // Tmp object to easy reading
            CAvailableCfgSections tmp = m_serviceValue as CAvailableCfgSections;
            // A fresh list replaces any earlier one, so calling this again rebuilds the sections
            // rather than appending duplicates.
            tmp.ConfigurationSections = new List<ConfigurationSection>();
            
            // Assign common configuration sections
            tmp.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(Services.ICfgSectionNetwork).FullName, Name = "Network" });
            tmp.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(Services.ICfgSectionMeasurement).FullName, Name = "Measurement" });
            tmp.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(Services.ICfgSectionCommands).FullName, Name = "Commands" });

            //Addind Optinal (depending on module configuration) configuration sections            
            AddConfigSectionsForAvailableModules(Cfg, Protocol);
        }

        /// <summary>
        /// Appends module-dependent sections to the list that AssingAvailableCfgSection has already
        /// created in m_serviceValue.
        /// </summary>
        private void AddConfigSectionsForAvailableModules(ServiceCfg Cfg, Protocol.Protocol protocol)
        {
            ushort[] tmp_proto = null;
            CAvailableCfgSections tmp = m_serviceValue as CAvailableCfgSections;
            // The read below calls ProtocolModBus.ReadOperation, so the protocol must be a
            // ProtocolModBus instance.
            ProtocolModBus.ProtocolModBus protocolModBus = protocol as ProtocolModBus.ProtocolModBus;
            
            // Reding DIRIS device options
            tmp_proto = protocolModBus.ReadOperation(OPTIONS_START_ADDRESS, OPTIONS_REGISTERS_LENGTH);

            // When the read returns null, only the three common sections remain.
            if (tmp_proto != null)
            {
                // The loop indexes exactly four entries of the returned array.
                for (int i = 0; i < OPTIONS_REGISTERS_LENGTH; i++)
                {
                    // Values matching no case are ignored. Example: registers {1, 3, 0, 112} give
                    // PulseOutput once (the second one is skipped as a duplicate) and
                    // Communication once; 0 adds nothing.
                    switch (tmp_proto[i])
                    {
                        case PULSE_MODULE_OPTION:
                            AddConfigurationSection(typeof(Services.ICfgSectionPulseOutputs).FullName, "PulseOutput");
                            break;
                        case PULSE_HARMONIC_MODULE_OPTION:
                            AddConfigurationSection(typeof(Services.ICfgSectionPulseOutputs).FullName, "PulseOutput");
                            break;
                        case INPUT_OUTPUT_MODULE_OPTION:
                            AddConfigurationSection(typeof(Services.ICfgSectionOutputAlarms).FullName, "OutputAlarm");
                            break;
                        case ANALOG_OUTPUT_MODULE_OPTION:
                            AddConfigurationSection(typeof(Services.ICfgSectionAnalogicalOutputs).FullName, "AnalogicalOutputs");
                            break;
                        case MEMORY_MODULE_OPTION:
                            AddConfigurationSection(typeof(Services.ICfgSectionQualityEvent).FullName, "Quality");
                            break;
                        case ETHERNET_MODULE_OPTION:
                            AddConfigurationSection(typeof(Services.ICfgSectionCommunication).FullName, "Communication");
                            break;
                    }
                }
            }
        }

        private void AddConfigurationSection(string typeFullName, string name)
        {
            CAvailableCfgSections tmp = m_serviceValue as CAvailableCfgSections;
            // Duplicates are detected by Type alone, so a second name for the same type is never
            // added.
            int c = tmp.ConfigurationSections.Count(sec => sec.Type == typeFullName);
            if(c == 0)
                tmp.ConfigurationSections.Add(new ConfigurationSection { Type = typeFullName, Name = name});
        }

        #endregion // METHODS
    }
}
