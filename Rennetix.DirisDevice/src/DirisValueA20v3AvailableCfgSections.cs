/*
 * Builds the list of configuration sections for a Diris A20 meter, partly from the modules the
 * device reports. The forced read hands the inherited ReadServiceForcedNewDirisDevices the "Diris
 * A20" type name. AssingAvailableCfgSection resets the shared m_serviceValue list to three fixed
 * sections, then AddConfigSectionsForAvailableModules reads four option registers over Modbus. A
 * Pulse section is appended when any register holds either the pulse code or the
 * three-input/one-output code. The fixed entries must come first, because the helper appends to
 * the list they create.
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
    /// DirisValueA20v3AvailableCfgSections
    /// </summary>
    public class DirisValueA20v3AvailableCfgSections : DirisValueDirisMeterAvailableCfgSections
    {
        #region Const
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
        /// A20 three input one output module option
        /// </summary>
        public const int THREE_INPUT_ONE_OUTPUT_MODULE_OPTION = 2;

        /// <summary>
        /// Device type name that ReadServiceForced passes to the inherited helper.
        /// </summary>
        private const string DEVICE_TYPE_NAME = "Diris A20";

        #endregion Const


        /// <summary>
        /// DirisValueA20v3AvailableCfgSections constructor
        /// </summary>
        /// <param name="xml_node_param">the param of ctor</param>
        public DirisValueA20v3AvailableCfgSections(XElement xml_node_param)
            : base(xml_node_param)
        {

        }

        /// <summary>
        /// ReadServiceForced
        /// </summary>
        /// <param name="s_dev_name">device name</param>
        /// <param name="param">param</param>
        /// <returns>cmd result</returns>
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            // The base helper gets the fixed type name, and param is ignored by this override.
            return ReadServiceForcedNewDirisDevices(s_dev_name, DEVICE_TYPE_NAME);
        }

        /// <summary>
        /// Get config section types a20 device
        /// </summary>
        protected override void AssingAvailableCfgSection()
        {
            CAvailableCfgSections servicefinalvalue = m_serviceValue as CAvailableCfgSections;
            // A fresh list replaces any earlier one, so repeated calls never accumulate
            // duplicates.
            servicefinalvalue.ConfigurationSections = new List<ConfigurationSection>();

            servicefinalvalue.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(ICfgSectionNetwork).FullName, Name = "Network" });
            servicefinalvalue.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(ICfgSectionMeasurement).FullName, Name = "Measurement" });
            servicefinalvalue.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(ICfgSectionCommands).FullName, Name = "Commands" });
            // Runs after the fixed sections are added, so a Pulse entry, when present, is always
            // last.
            AddConfigSectionsForAvailableModules(Cfg, Protocol);
        }

        private void AddConfigSectionsForAvailableModules(ServiceCfg Cfg, Protocol.Protocol protocol)
        {
            ushort[] options = null;
            CAvailableCfgSections servicefinalvalue = m_serviceValue as CAvailableCfgSections;
            var proto = protocol as ProtocolModBus.ProtocolModBus;

            // A null result means the read failed. No Pulse entry is added then, and the three
            // fixed sections remain.
            options = proto.ReadOperation(OPTIONS_START_ADDRESS, OPTIONS_REGISTERS_LENGTH);
            if (options != null)
            {
                for (int i = 0; i < OPTIONS_REGISTERS_LENGTH; i++)
                {
                    // Code 0 and code 2 both produce the same single Pulse entry. For {5, 5, 2, 0}
                    // the match happens at i = 2, and break skips i = 3, so the entry is never
                    // added twice.
                    if ((options[i] == PULSE_MODULE_OPTION
                        || options[i] == THREE_INPUT_ONE_OUTPUT_MODULE_OPTION))
                    {
                        servicefinalvalue.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(ICfgSectionPulseOutputs).FullName, Name = "Pulse" });
                        break;
                    }
                }
            }
        }

    }

}
