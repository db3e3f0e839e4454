/*
 * Builds the list of configuration sections this meter offers: five fixed sections, plus a
 * Communication section when the option registers read over Modbus contain the ethernet module
 * code. AssingAvailableCfgSection creates the list held in m_serviceValue and then calls
 * AddConfigSectionsForAvailableModules, which appends to that same list, so the list must exist
 * before that call.
 */
using Rennetix.Device;
using Rennetix.Protocol;
using System.Xml.Linq;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;
using System.Collections.Generic;
using Rennetix.DCSDataAccessLayer;

namespace Rennetix.DirisDevice
{
    class DirisValueA80AvailableCfgSections : DirisValueDirisMeterAvailableCfgSections 
    {
        #region Private Variables
        /// <summary>
        /// OPTIONS_START_ADDRESS and OPTIONS_REGISTERS_LENGTH define the block of four consecutive
        /// registers that is read in one request and scanned for module codes.
        /// </summary>
        public const int OPTIONS_START_ADDRESS = 258;
        public const int OPTIONS_REGISTERS_LENGTH = 4;
        #endregion

        #region Const
        public const int ETHERNET_MODULE_OPTION = 0x70;
        #endregion

        #region Constructors
        public DirisValueA80AvailableCfgSections(XElement xml_node_param)
            : base(xml_node_param)
        {
        }
        #endregion

        #region Protected Methods
        protected override void AssingAvailableCfgSection()
        {
            CAvailableCfgSections serviceValue = (CAvailableCfgSections)this.m_serviceValue;
            // A fresh list replaces any earlier one, so calling this again does not stack
            // duplicate fixed sections.
            serviceValue.ConfigurationSections = new List<ConfigurationSection>();
            serviceValue.ConfigurationSections.Add(new ConfigurationSection {Type = typeof(ICfgSectionNetwork).FullName, Name = "Network"});
            serviceValue.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(ICfgSectionRCM).FullName, Name = "RCM" });
            serviceValue.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(ICfgSectionMeasurement).FullName, Name = "Measurement" });
            serviceValue.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(ICfgSectionQualityEvent).FullName, Name = "Quality" });
            serviceValue.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(ICfgSectionCommands).FullName, Name = "Commands" });
            this.AddConfigSectionsForAvailableModules(this.Cfg, this.Protocol);
        }
        #endregion

        #region Private Methods
        private void AddConfigSectionsForAvailableModules(ServiceCfg Cfg, Protocol.Protocol protocol)
        {
            ushort[] values = null;            
            CAvailableCfgSections availableSections = (CAvailableCfgSections)this.m_serviceValue;
            ProtocolModBus.ProtocolModBus modbus = (ProtocolModBus.ProtocolModBus)protocol;
            // protocol must be a ProtocolModBus or the cast above throws; a null reply is treated
            // as a failed read and leaves only the five fixed sections.
            values = modbus.ReadOperation((ushort)OPTIONS_START_ADDRESS, (ushort)OPTIONS_REGISTERS_LENGTH);
            if (null != values)
            {
                for (int i = 0; i < OPTIONS_REGISTERS_LENGTH; i++)
                {
                    ushort value = values[i];
                    // Each of the four registers equal to ETHERNET_MODULE_OPTION adds one
                    // Communication entry; when none matches, nothing is added.
                    if (value == ETHERNET_MODULE_OPTION)
                        availableSections.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(ICfgSectionCommunication).FullName, Name = "Communication" });
                }
            }
        }
        #endregion
    }
}
