/*
 * Publishes the configuration sections of the input-equipped meter variant by filling the shared
 * available-sections service value with a fixed list of interface-type and display-name pairs.
 * Compared with the plain variant, it offers output-alarm and inputs sections and no pulse
 * section.
 */
using log4net;
using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.Services;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    public class DirisValueA17INAvailableCfgSections : DirisValueDirisMeterAvailableCfgSections
    {
        #region Constructor
        public DirisValueA17INAvailableCfgSections(XElement xml_node_param)
            : base(xml_node_param)
        {

        }


        #endregion

        #region DeviceValue Overrides
        /// <summary>
        /// Builds a fresh list on each call, so repeated calls never accumulate entries. The five
        /// entries appear in the order added, each keyed by the full name of its interface type.
        /// </summary>
        protected override void AssingAvailableCfgSection()
        {
            CAvailableCfgSections available = m_serviceValue as CAvailableCfgSections;
            available.ConfigurationSections = new List<ConfigurationSection>();
            available.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(ICfgSectionNetwork).FullName, Name = "Network" });
            available.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(ICfgSectionMeasurement).FullName, Name = "Measurement" });
            available.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(ICfgSectionOutputAlarms).FullName, Name = "OutputAlarm" });
            available.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(ICfgSectionInputs).FullName, Name = "Inputs" });
            available.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(ICfgSectionCommands).FullName, Name = "Commands" });
        }
        #endregion

    }
}
