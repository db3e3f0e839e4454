/*
 * Builds the list of configuration sections a D70 meter offers. Each call replaces the list on the
 * shared m_serviceValue with eight fixed entries, and no condition is checked. Each entry pairs an
 * interface's full type name with a display name.
 */
using System;
using System.Collections.Generic;
using Rennetix.Services;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    #region Rennetix.DRV_DirisMeter.DirisValueD70AvailableCfgSections

    public class DirisValueD70AvailableCfgSections : DirisValueDirisMeterAvailableCfgSections
    {
        #region Constructor

        public DirisValueD70AvailableCfgSections(XElement xml_node_param)
            : base(xml_node_param)
        {

        }

        #endregion
        #region Override Methods

        /// <summary>
        /// update the availableCfgSection service and EachConfigurationSection
        /// </summary>


        protected override void AssingAvailableCfgSection()
        {

            // If m_serviceValue is any other type, the as-cast yields null and the following
            // assignment throws.
            CAvailableCfgSections section = m_serviceValue as CAvailableCfgSections;

            // assign the ConfigurationSections
            section.ConfigurationSections = new List<ConfigurationSection>();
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
            // The output alarms interface is shown under the name "Alarms", so the Name does not
            // have to repeat the type name.
            section.ConfigurationSections.Add(new ConfigurationSection()
            {
                Type = typeof(ICfgSectionOutputAlarms).FullName,
                Name = "Alarms"
            });
            section.ConfigurationSections.Add(new ConfigurationSection()
            {
                Type = typeof(ICfgSectionAutoDetection).FullName,
                Name = "AutoDetection"
            });
            // MultiTariff is always included here, with no JBus version check.
            section.ConfigurationSections.Add(new ConfigurationSection()
            {
                Type = typeof(ICfgSectionMultiTariff).FullName,
                Name = "MultiTariff"
            });
            section.ConfigurationSections.Add(new ConfigurationSection()
            {
                Type = typeof(ICfgSectionSMTPClient).FullName,
                Name = "SMTPClient"
            });
            // Commands is the last of the eight entries.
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
