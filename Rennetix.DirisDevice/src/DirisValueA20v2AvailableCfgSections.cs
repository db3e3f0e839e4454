/*
 * Builds the list of configuration sections for a Diris A20 meter, partly from what the device
 * reports. AssingAvailableCfgSection resets the list in the shared m_serviceValue to three fixed
 * sections. AddConfigSectionsForAvailableModules then reads the option registers over Modbus
 * through the inherited Protocol and appends a Pulse section when a pulse module code is reported.
 * The fixed entries must be added first, because the helper appends to the list they create.
 */
using log4net;
using log4net.Config;
using Ixvetia.Framework.Extension;
using Rennetix.Manager;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// DirisValueA20v2AvailableCfgSections
    /// </summary>
    public class DirisValueA20v2AvailableCfgSections : DirisValueDirisMeterAvailableCfgSections
    {
        /// <summary>
        /// A20 options start address
        /// </summary>
        public const int OPTIONS_START_ADDRESS = 258;

        /// <summary>
        /// A20 options registers length
        /// </summary>
        public const int OPTIONS_REGISTERS_LENGTH = 4;

        /// <summary>
        /// A20 pulse module option
        /// </summary>
        public const int PULSE_MODULE_OPTION = 0;

        /// <summary>
        /// DirisValueA20v2AvailableCfgSections constructor
        /// </summary>
        /// <param name="xml_node_param">the param of ctor</param>
        public DirisValueA20v2AvailableCfgSections(XElement xml_node_param)
            : base(xml_node_param)
        {

        }

        /// <summary>
        /// Get config section types a20 device
        /// </summary>
        protected override void AssingAvailableCfgSection()
        {
            CAvailableCfgSections servicefinalvalue = m_serviceValue as CAvailableCfgSections;
            servicefinalvalue.ConfigurationSections = new List<ConfigurationSection>();

            servicefinalvalue.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(ICfgSectionNetwork).FullName, Name = "Network" });
            servicefinalvalue.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(ICfgSectionMeasurement).FullName, Name = "Measurement" });
            servicefinalvalue.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(ICfgSectionCommands).FullName, Name = "Commands" });
            // Runs after the list is rebuilt, so the optional Pulse entry always lands after
            // Commands.
            AddConfigSectionsForAvailableModules(Cfg, Protocol);
        }

        private void AddConfigSectionsForAvailableModules(ServiceCfg Cfg, Protocol.Protocol protocol)
        {
            ushort[] options = null;
            CAvailableCfgSections servicefinalvalue = m_serviceValue as CAvailableCfgSections;
            var proto = protocol as ProtocolModBus.ProtocolModBus;

            // A null result means the read failed. The Pulse entry is then not added, and the list
            // keeps only the three fixed sections.
            options = proto.ReadOperation(OPTIONS_START_ADDRESS, OPTIONS_REGISTERS_LENGTH);
            if (options != null)
            {
                for (int i = 0; i < OPTIONS_REGISTERS_LENGTH; i++)
                {
                    // One register equal to 0 is enough. For options {3, 0, 0, 0} the match
                    // happens at i = 1, and break stops the loop so Pulse is added at most once.
                    if (options[i] == PULSE_MODULE_OPTION)
                    {
                        servicefinalvalue.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(ICfgSectionPulseOutputs).FullName, Name = "Pulse" });
                        break;
                    }
                }
            }
        }
    }
}
