/*
 * Declares the configuration sections this device type offers by filling the available-sections
 * service value through a base-class hook. It offers the same six sections as the U31DC variant.
 */
using System.Collections.Generic;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    public class DirisValueU32DCAvailableCfgSections : DirisValueDirisMeterAvailableCfgSections
    {
        private const string DEVICE_TYPE_NAME = "U32DC";

        #region Constructor
        public DirisValueU32DCAvailableCfgSections(XElement xml_node_param) : base(xml_node_param) { }
        #endregion

        /// <summary>
        /// Builds a fresh list on every call, so calling it twice leaves six entries, not twelve.
        /// Requires m_serviceValue to hold a CAvailableCfgSections.
        /// </summary>
        protected override void AssingAvailableCfgSection()
        {
            Rennetix.Services.CAvailableCfgSections serviceValue = m_serviceValue as Rennetix.Services.CAvailableCfgSections;

            serviceValue.ConfigurationSections = new List<Rennetix.Services.ConfigurationSection>();

            // Each entry pairs the full name of a section interface with the label shown for it,
            // in the fixed order Product, Network, Measurement, Memory, Alarms, Commands.
            serviceValue.ConfigurationSections.Add(new Rennetix.Services.ConfigurationSection() { Type = typeof(Rennetix.Services.ICfgSectionProductIdent).FullName, Name = "Product" });
            serviceValue.ConfigurationSections.Add(new Rennetix.Services.ConfigurationSection() { Type = typeof(Rennetix.Services.ICfgSectionNetwork).FullName, Name = "Network" });
            serviceValue.ConfigurationSections.Add(new Rennetix.Services.ConfigurationSection() { Type = typeof(Rennetix.Services.ICfgSectionMeasurement).FullName, Name = "Measurement" });
            serviceValue.ConfigurationSections.Add(new Rennetix.Services.ConfigurationSection() { Type = typeof(Rennetix.Services.ICfgSectionMemory).FullName, Name = "Memory" });
            serviceValue.ConfigurationSections.Add(new Rennetix.Services.ConfigurationSection() { Type = typeof(Rennetix.Services.ICfgSectionOutputAlarms).FullName, Name = "Alarms" });
            serviceValue.ConfigurationSections.Add(new Rennetix.Services.ConfigurationSection() { Type = typeof(Rennetix.Services.ICfgSectionCommands).FullName, Name = "Commands" });

        }
    }
}
