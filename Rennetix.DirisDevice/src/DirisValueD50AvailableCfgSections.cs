/*
 * Builds the list of configuration sections a D50 meter offers, replacing the list on the shared
 * m_serviceValue on each call. Most entries are fixed. MultiTariff is added only when a JBus
 * version check passes for the current Cfg and Protocol. The constructor reads the version
 * threshold for that check from an optional XML attribute and stores it in
 * m_JbusVersionMultitariff.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rennetix.Services;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    #region Rennetix.DRV_DirisMeter.DirisValueD50AvailableCfgSections

    public class DirisValueD50AvailableCfgSections : DirisValueDirisMeterAvailableCfgSections
    {
        #region Member

        /// <summary>
        /// Register to know the information JBus for multiTariff support
        /// </summary>
        private const string JBUS_VERSION_MULTITARIFF = "JbusVersionMultitariff";
        /// <summary>
        /// JBus version from which the multi-tariff section is available
        /// </summary>
        protected ushort m_JbusVersionMultitariff;

        #endregion

        #region Constructor

        /// <summary>
        /// The base constructor runs first. After it, only the multi-tariff threshold is read here.
        /// </summary>
        public DirisValueD50AvailableCfgSections(XElement xml_node_param)
            : base(xml_node_param)
        {
            // With a null node or a missing attribute, the threshold keeps its default of 0.
            if (xml_node_param != null)
            {
                XAttribute xAttr_JbusVersionMultitariff = xml_node_param.Attribute(JBUS_VERSION_MULTITARIFF);
                if (xAttr_JbusVersionMultitariff != null)
                {
                    // The TryParse result is ignored. Text that does not parse, or a number above
                    // 65535 such as "70000", leaves the threshold at 0.
                    ushort.TryParse(xAttr_JbusVersionMultitariff.Value, out m_JbusVersionMultitariff);
                }
            }
        }

        #endregion
        #region Override Methods

        /// <summary>
        /// update the availableCfgSection service and EachConfigurationSection
        /// </summary>

        protected override void AssingAvailableCfgSection()
        {
            // The as-cast yields null for any other service value type, and the next assignment
            // would then throw.
            CAvailableCfgSections section = m_serviceValue as CAvailableCfgSections;

            // assign the ConfigurationSections
            section.ConfigurationSections = new List<ConfigurationSection>();
            // Ethernet, SNTPServer, HMI and AutoDetection are always added, in this order.
            section.ConfigurationSections.Add(new ConfigurationSection() 
                                                    {
                                                        Type = typeof(ICfgSectionEthernet).FullName,
                                                        Name = "Ethernet"
                                                    });
            section.ConfigurationSections.Add(new ConfigurationSection()
                                                 {
                                                     Type = typeof(ICfgSectionSNTPServer).FullName,
                                                     Name = "SNTPServer"
                                                 });
            section.ConfigurationSections.Add(new ConfigurationSection() 
                                                    {
                                                        Type = typeof(ICfgSectionHMI).FullName,
                                                        Name = "HMI"
                                                    });

            section.ConfigurationSections.Add(new ConfigurationSection()
                                                 {
                                                     Type = typeof(ICfgSectionAutoDetection).FullName,
                                                     Name = "AutoDetection"
                                                 });

            // The check is re-evaluated each time the list is rebuilt, so the list can differ
            // between calls if Cfg or Protocol change.
            if (DirisValueCommonUtilityFunctions.CheckTheAvailablityByJBusVersion(this.Cfg, this.Protocol, m_JbusVersionMultitariff))
            {
                // When added, MultiTariff sits between AutoDetection and Commands, giving six
                // entries instead of five.
                section.ConfigurationSections.Add(new ConfigurationSection()
                {
                    Type = typeof(ICfgSectionMultiTariff).FullName,
                    Name = "MultiTariff"
                });
            }
            // Commands is added last in both cases.
            section.ConfigurationSections.Add(new ConfigurationSection()
                                                 {
                                                     Type = typeof(ICfgSectionCommands).FullName,
                                                     Name = "Commands"
                                                 });
        }

        #endregion
    }
    #endregion
}
