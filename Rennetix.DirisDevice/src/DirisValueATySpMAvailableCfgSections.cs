/*
 * Builds the fixed list of configuration sections offered for this meter type by overriding the
 * base hook. The list gets four entries (control, general settings, timers and I/O), and each
 * entry names its interface by full type name.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using Ixvetia.Framework.Extension;
using Rennetix.Protocol;
using Rennetix.Services;

namespace Rennetix.DirisDevice
{
    public class DirisValueATySpMAvailableCfgSections : DirisValueDirisMeterAvailableCfgSections
    {
        public DirisValueATySpMAvailableCfgSections(XElement xml_node_param) : base(xml_node_param)
        {

        }

        protected override void AssingAvailableCfgSection()
        {
            CAvailableCfgSections serviceValue = m_serviceValue as CAvailableCfgSections;

            // A fresh list is created on every call, so no entries carry over from an earlier
            // call. The four sections are then added in this fixed order.
            serviceValue.ConfigurationSections = new List<ConfigurationSection>();

            serviceValue.ConfigurationSections.Add(new ConfigurationSection{ Type = typeof(ICfgSectionControl).FullName, Name = "Control" });
            serviceValue.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(ICfgSectionGeneralSettings).FullName, Name = "Settings" });
            serviceValue.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(ICfgSectionTimers).FullName, Name = "Timers" });
            serviceValue.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(ICfgSectionIO).FullName, Name = "I/O" });
        }
    }
}
