/*
 * Builds the I35DC's list of configuration sections by replacing the service value's list with
 * seven fixed entries, each pairing a section interface's full type name with a short label.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using Rennetix.DriverSerial;
using Rennetix.Device;
using Rennetix.Services;
using Rennetix.Protocol;



namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Lists the configuration sections that the I35DC offers, each identified by its interface's
    /// full type name.
    /// </summary>
    public class DirisValueI35DCAvailableCfgSections : DirisValueDirisMeterAvailableCfgSections
    {
        private const string DEVICE_TYPE_NAME = "I35DC";
        public DirisValueI35DCAvailableCfgSections(XElement xml_node_param)
            : base(xml_node_param)
        { }

        /// <summary>
        /// The result is the same on every call, because the entries below use no device reads or
        /// XML data.
        /// </summary>
        protected override void AssingAvailableCfgSection()
        {
            // The cast throws InvalidCastException unless m_serviceValue already holds a
            // CAvailableCfgSections.
            CAvailableCfgSections serviceValue = (CAvailableCfgSections)m_serviceValue;
            // The list is replaced rather than appended to, so repeated calls never duplicate
            // entries.
            serviceValue.ConfigurationSections = new List<Rennetix.Services.ConfigurationSection>();
            // Entries keep this order, so a consumer reading by position sees Product first and
            // Commands last.
            serviceValue.ConfigurationSections.Add(new Rennetix.Services.ConfigurationSection() { Type = typeof(ICfgSectionProductIdent).FullName, Name = "Product" });
            serviceValue.ConfigurationSections.Add(new Rennetix.Services.ConfigurationSection() { Type = typeof(ICfgSectionNetwork).FullName, Name = "Network" });
            serviceValue.ConfigurationSections.Add(new Rennetix.Services.ConfigurationSection() { Type = typeof(ICfgSectionMeasurement).FullName, Name = "Measurement" });
            serviceValue.ConfigurationSections.Add(new Rennetix.Services.ConfigurationSection() { Type = typeof(ICfgSectionLoads).FullName, Name = "Loads" });
            serviceValue.ConfigurationSections.Add(new Rennetix.Services.ConfigurationSection() { Type = typeof(ICfgSectionMemory).FullName, Name = "Memory" });
            serviceValue.ConfigurationSections.Add(new Rennetix.Services.ConfigurationSection() { Type = typeof(ICfgSectionOutputAlarms).FullName, Name = "Alarms" });
            serviceValue.ConfigurationSections.Add(new Rennetix.Services.ConfigurationSection() { Type = typeof(ICfgSectionCommands).FullName, Name = "Commands" });
        }
    }
}
