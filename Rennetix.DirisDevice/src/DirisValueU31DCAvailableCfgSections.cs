/*
 * Declares the configuration sections this device type offers by filling the available-sections
 * service value through a base-class hook.
 */
using System.Collections.Generic;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    public class DirisValueU31DCAvailableCfgSections : DirisValueDirisMeterAvailableCfgSections
    {
        private const string DEVICE_TYPE_NAME = "U31DC";

        #region Constructor
        public DirisValueU31DCAvailableCfgSections(XElement xml_node_param) : base(xml_node_param) { }
        #endregion

        /// <summary>
        /// Replaces the list on every call, so repeated calls never accumulate entries. Six
        /// sections are added in a fixed order, each pairing an interface's full type name with a
        /// display label. Requires m_serviceValue to hold a CAvailableCfgSections.
        /// </summary>
        protected override void AssingAvailableCfgSection()
        {
            Rennetix.Services.CAvailableCfgSections serviceValue = m_serviceValue as Rennetix.Services.CAvailableCfgSections;

            serviceValue.ConfigurationSections = new List<Rennetix.Services.ConfigurationSection>();

            // Type holds the namespace-qualified interface name, such as
            // Rennetix.Services.ICfgSectionProductIdent.
            serviceValue.ConfigurationSections.Add(new Rennetix.Services.ConfigurationSection() { Type = typeof(Rennetix.Services.ICfgSectionProductIdent).FullName, Name = "Product" });
            serviceValue.ConfigurationSections.Add(new Rennetix.Services.ConfigurationSection() { Type = typeof(Rennetix.Services.ICfgSectionNetwork).FullName, Name = "Network" });
            serviceValue.ConfigurationSections.Add(new Rennetix.Services.ConfigurationSection() { Type = typeof(Rennetix.Services.ICfgSectionMeasurement).FullName, Name = "Measurement" });
            serviceValue.ConfigurationSections.Add(new Rennetix.Services.ConfigurationSection() { Type = typeof(Rennetix.Services.ICfgSectionMemory).FullName, Name = "Memory" });
            serviceValue.ConfigurationSections.Add(new Rennetix.Services.ConfigurationSection() { Type = typeof(Rennetix.Services.ICfgSectionOutputAlarms).FullName, Name = "Alarms" });
            serviceValue.ConfigurationSections.Add(new Rennetix.Services.ConfigurationSection() { Type = typeof(Rennetix.Services.ICfgSectionCommands).FullName, Name = "Commands" });
        }
    }
}
