/*
 * Publishes the configuration sections one meter variant exposes. It does this by filling the
 * shared available-sections service value with a fixed list, where each entry pairs an interface
 * type with a display name. The class overrides only this one hook and adds no other behaviour.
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
    public class DirisValueA17AvailableCfgSections : DirisValueDirisMeterAvailableCfgSections
    {
        #region Constructor
        public DirisValueA17AvailableCfgSections(XElement xml_node_param)
            : base(xml_node_param)
        {

        }


        #endregion

        #region DeviceValue Overrides
        /// <summary>
        /// Replaces the list rather than appending to it, so a second call yields the same four
        /// entries, not duplicates. Each entry pairs an interface's full type name with a short
        /// name, and the order of the Add calls is the order of the list.
        /// </summary>
        protected override void AssingAvailableCfgSection()
        {
            CAvailableCfgSections available = m_serviceValue as CAvailableCfgSections;
            available.ConfigurationSections = new List<ConfigurationSection>();
            available.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(ICfgSectionNetwork).FullName, Name = "Network" });
            available.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(ICfgSectionMeasurement).FullName, Name = "Measurement" });
            available.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(ICfgSectionPulseOutputs).FullName, Name = "Pulse" });
            available.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(ICfgSectionCommands).FullName, Name = "Commands" });
        }
        #endregion

    }
}
