/*
 * Builds the list of configuration sections offered for an A1/A1 ATyS SP device, after checking
 * that the device is of a supported type. ReadServiceForced reads the identification registers and
 * records the JBus version. Only when the first register matches a known device ID does it call
 * AddAvailableCfgSection, which replaces the list with seven fixed sections.
 * AddConfigSectionsForAvailableModules then reads the option module registers and appends a
 * Communication section when an Ethernet module is reported, using AddConfigurationSection to
 * avoid duplicate types. All of these methods work on the same CAvailableCfgSections object held
 * in m_serviceValue.
 */
namespace Rennetix.DirisDevice
{
    using Rennetix.Device;
    using Rennetix.ProtocolModBus;
    using Rennetix.Protocol;
    using Rennetix.Services;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Linq;

    /// <summary>
    /// Available Configuration Section for A1/A1 ATyS SP 
    /// </summary>
    public class DirisValueATySPAvailableCfgSections : DirisValueDirisMeterAvailableCfgSections
    {
        /// <summary>
        /// Option modules are reported in a block of five consecutive registers starting here, and
        /// any of them may carry a module ID.
        /// </summary>
        public const int OPTIONS_START_ADDRESS = 0x5400;
        public const int OPTIONS_REGISTERS_LENGTH = 5;

        /// <summary>
        /// For A1/A1 ATyS SP the only optional module is Ethernet.
        /// As per convention The module IDs follow many to one matrix with optional modules,
        /// hence it is better to check for each known modules, instead of checking with available ids for a configured device
        /// </summary>
        public const int ETHERNET_MODULE_OPTION = 112;
                
        public DirisValueATySPAvailableCfgSections(XElement xml_node_param) : base(xml_node_param)
        {
        }

        /// <summary>
        /// Rebuilds the section list from scratch and takes its success only from the module read.
        /// The fixed sections are added even when that read fails, but ReadServiceForced then
        /// returns an error.
        /// </summary>
        protected bool AddAvailableCfgSection()
        {
            bool success;
            CAvailableCfgSections availableCfgSections = m_serviceValue as CAvailableCfgSections;
            // A new list on each call keeps repeated reads from piling up the same sections.
            availableCfgSections.ConfigurationSections = new List<ConfigurationSection>();
            availableCfgSections.ConfigurationSections.Add(
                    new Rennetix.Services.ConfigurationSection
                    {
                        Type = typeof(ICfgSectionControl).FullName,
                        Name = "Control"
                    });
            availableCfgSections.ConfigurationSections.Add(
                new Rennetix.Services.ConfigurationSection
                {
                    Type = typeof(ICfgSectionGeneralSettings).FullName,
                    Name = "Settings"
                });
            availableCfgSections.ConfigurationSections.Add(
                new Rennetix.Services.ConfigurationSection
                {
                    Type = typeof(ICfgSectionLoadPowerMonitoring).FullName,
                    Name = "Load Power Monitoring"
                });
            availableCfgSections.ConfigurationSections.Add(
                new Rennetix.Services.ConfigurationSection
                {
                    Type = typeof(ICfgSectionExerciser).FullName,
                    Name = "Engine Exerciser"
                });
            availableCfgSections.ConfigurationSections.Add(
                new Rennetix.Services.ConfigurationSection
                {
                    Type = typeof(ICfgSectionTimers).FullName,
                    Name = "Timers"
                });
            availableCfgSections.ConfigurationSections.Add(
                new Rennetix.Services.ConfigurationSection
                {
                    Type = typeof(ICfgSectionIO).FullName,
                    Name = "I/O"
                });
            availableCfgSections.ConfigurationSections.Add(
                new Rennetix.Services.ConfigurationSection
                {
                    Type = typeof(ICfgSectionCommands).FullName,
                    Name = "Commands"
                });
            // The module-dependent sections are appended after the fixed ones, so they appear last
            // in the list.
            success = AddConfigSectionsForAvailableModules(this.Cfg, this.Protocol);
            return success;
        }

        private bool AddConfigSectionsForAvailableModules(ServiceCfg Cfg, Protocol protocol)
        {
            ushort[] availableModules = null; 
            bool success = false;
            CAvailableCfgSections availableCfgSections = m_serviceValue as CAvailableCfgSections;
            ProtocolModBus protocolModBus = protocol as ProtocolModBus;

            // Reads registers 0x5400 to 0x5404 in one request.
            availableModules = protocolModBus.ReadOperation(OPTIONS_START_ADDRESS, OPTIONS_REGISTERS_LENGTH); 
            // A null read leaves success false, so the caller reports "Unable to read the data".
            if (availableModules != null)

            {
                for (int i = 0; i < OPTIONS_REGISTERS_LENGTH; i++)
                {
                    // Only ID 112 is matched; other IDs, including zero in unused slots, fall
                    // through with nothing added.
                    switch (availableModules[i])
                    {
                        case ETHERNET_MODULE_OPTION:
                        AddConfigurationSection(typeof(ICfgSectionCommunication).FullName, "Communication");
                        break;
                    }
                }
                // Success means the registers were read, not that a module was found. A device
                // without an Ethernet module still succeeds, with just the seven fixed sections.
                success = true;
            }
            return success;
        }
        private void AddConfigurationSection(string typeFullName, string name)
        {
            CAvailableCfgSections availableCfgSections = m_serviceValue as CAvailableCfgSections;
            // Matching is by Type, not Name, so if 112 appears in two slots the Communication
            // section is added once.
            int Count = availableCfgSections.ConfigurationSections.Where(sec => sec.Type == typeFullName).Count();
            if (Count == 0)
            {
                availableCfgSections.ConfigurationSections.Add(
                    new Rennetix.Services.ConfigurationSection
                    {
                        Type = typeFullName,
                        Name = name
                    });
            }
        }
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult result;
            bool success = false;

            AssingAvailableCfgSection();

            ushort[] data;
            ProtocolModBus protocolModBus = Protocol as ProtocolModBus;
            data = protocolModBus.ReadOperation(this.m_Address, this.m_Length);
            if (data != null)
            {
                // The second register holds the version scaled by 100, so a value of 250 becomes
                // 2.5.
                if (data.Count() >= 2)
                    (this.m_serviceValue as CAvailableCfgSections).JBusVersion = data[1] / 100d;
                // The first register is the device ID. If it isn't in deviceIdList, the type flag
                // is set false, no sections are built, and success stays false, so an error result
                // is returned even though the read worked.
                if (deviceIdList.Contains(data[0]))
                {
                    (this.m_serviceValue as CAvailableCfgSections).IsDeviceTypeIsGood = true;
                    success = AddAvailableCfgSection();
                }
                else
                    (this.m_serviceValue as CAvailableCfgSections).IsDeviceTypeIsGood = false;
            }
            // Error code -4 covers both a failed read and an unrecognised device type.
            if (success)
                result = new CmdResultOK(s_dev_name, Cfg.ServiceName, this.ServiceValue);
            else
                result = new CmdResult(s_dev_name, Cfg.ServiceName, -4, string.Format("Unable to read the data"));
            return result;
        }
    }
}
