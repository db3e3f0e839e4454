/*
 * Builds the list of configuration sections a D40 meter offers by overriding the base hook that
 * fills the shared service value. Each call replaces the whole list on m_serviceValue with four
 * fixed entries. Each entry pairs an interface's full type name with a display name.
 */
using System;
using System.Collections.Generic;
using Rennetix.Services;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    #region Rennetix.DRV_DirisMeter.DirisValueD40AvailableCfgSections

    public class DirisValueD40AvailableCfgSections : DirisValueDirisMeterAvailableCfgSections
    {
        #region Constructor

        public DirisValueD40AvailableCfgSections(XElement xml_node_param)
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
            // If m_serviceValue is not a CAvailableCfgSections, the as-cast yields null and the
            // assignment below throws, so the base class must have created this type.
            CAvailableCfgSections section = m_serviceValue as CAvailableCfgSections;

            // assign the ConfigurationSections
            section.ConfigurationSections = new List<ConfigurationSection>();
            // The order of the Add calls is the order of the list: Product, HMI, AutoDetection,
            // Commands.
            section.ConfigurationSections.Add(new ConfigurationSection()
            {
                Type = typeof(ICfgSectionProductIdent).FullName,
                Name = "Product"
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
