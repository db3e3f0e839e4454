/*
 * Decides which configuration sections a B30 meter offers. The constructor keeps the
 * JbusVersionMultitariff XML attribute as a number, and AssingAvailableCfgSection later passes it
 * to the version check that decides whether MultiTariff is listed. Each call to
 * AssingAvailableCfgSection rebuilds the list on the service value. It adds seven fixed sections,
 * then COM Module if the device reports a COM option module, then MultiTariff if the version check
 * passes, and finally Events and Commands. The list order follows this add order.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using System.Collections.Generic;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;

namespace Rennetix.DirisDevice
{
    public class DirisValueB30AvailableCfgSections : DirisValueDirisMeterAvailableCfgSections
    {
        private const string DEVICE_TYPE_NAME = "B30";
        private const string JBUS_VERSION_MULTITARIFF = "JbusVersionMultitariff";

        /// <summary>
        /// Threshold version handed to the availability check. It stays 0 when the attribute is
        /// absent or is not a valid UInt16, because TryParse writes 0 on failure.
        /// </summary>
        protected ushort m_JbusVersionMultitariff;

        public DirisValueB30AvailableCfgSections(XElement xml_node_param) : base(xml_node_param)
        {
            if (xml_node_param != null)
            {
                XAttribute attr = xml_node_param.Attribute(JBUS_VERSION_MULTITARIFF);
                if (attr != null)
                {
                    if (!UInt16.TryParse(attr.Value, out m_JbusVersionMultitariff))
                    {

                    }
                }
                else
                {

                }
            }
            else
            {

            }
        }

        /// <summary>
        /// Needs m_serviceValue to be a CAvailableCfgSections; otherwise the as cast yields null
        /// and the next line throws.
        /// </summary>
        protected override void AssingAvailableCfgSection()
        {
            CAvailableCfgSections availableCfgs = m_serviceValue as CAvailableCfgSections;
            // A new list is built on each call, so sections from an earlier call never carry over.
            availableCfgs.ConfigurationSections = new List<ConfigurationSection>();

            // ADD ALL SECTION TO PROCESS
            availableCfgs.ConfigurationSections.Add(new ConfigurationSection
            {
                Type = typeof(ICfgSectionNetwork).FullName,
                Name = "Network"
            });
            availableCfgs.ConfigurationSections.Add(new ConfigurationSection
            {
                Type = typeof(ICfgSectionLoads).FullName,
                Name = "Loads"
            });
            availableCfgs.ConfigurationSections.Add(new ConfigurationSection
            {
                Type = typeof(ICfgSectionMeasurement).FullName,
                Name = "Measurement"
            });
            availableCfgs.ConfigurationSections.Add(new ConfigurationSection
            {
                Type = typeof(ICfgSectionMemory).FullName,
                Name = "Memory"
            });
            availableCfgs.ConfigurationSections.Add(new ConfigurationSection
            {
                Type = typeof(ICfgSectionProductIdent).FullName,
                Name = "Product"
            });
            availableCfgs.ConfigurationSections.Add(new ConfigurationSection
            {
                Type = typeof(ICfgSectionOutputAlarms).FullName,
                Name = "Alarms"
            });
            availableCfgs.ConfigurationSections.Add(new ConfigurationSection
            {
                Type = typeof(ICfgSectionIO).FullName,
                Name = "IO"
            });

            // Asks the device which option modules are connected, using the current configuration
            // and protocol.
            OptionModuleType[] optionalModules = DirisValueCommonUtilityFunctions.GetOptionModulesConnectedOnNM(this.Cfg, this.Protocol);

            if(optionalModules.Any(p => p == OptionModuleType.ComModule))
            {
                availableCfgs.ConfigurationSections.Add(new ConfigurationSection
                {
                    Type = typeof(ICfgSectionCOMModule).FullName,
                    Name = "COM Module"
                });
            }

            // The shared helper decides this from the device's JBUS version and
            // m_JbusVersionMultitariff; a missing attribute passes 0 as the threshold.
            if(DirisValueCommonUtilityFunctions.CheckTheAvailablityByJBusVersion(this.Cfg, this.Protocol, this.m_JbusVersionMultitariff))
            {
                availableCfgs.ConfigurationSections.Add(new ConfigurationSection
                {
                    Type = typeof(ICfgSectionMultiTariff).FullName,
                    Name = "MultiTariff"
                });
            }

            availableCfgs.ConfigurationSections.Add(new ConfigurationSection
            {
                Type = typeof(ICfgSectionQualityEvent).FullName,
                Name = "Events"
            });

            availableCfgs.ConfigurationSections.Add(new ConfigurationSection
            {
                Type = typeof(ICfgSectionCommands).FullName,
                Name = "Commands"
            });
        }
    }
}
