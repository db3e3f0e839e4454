/*
 * Declares which configuration sections this device type offers. It rebuilds the list of the
 * CAvailableCfgSections service value each time the base class asks for it, and relies on the base
 * class for reading.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// 装置配置参数类
    /// </summary>
    public class DirisValueU30AvailableCfgSections : DirisValueDirisMeterAvailableCfgSections
    {
        
        private const string DEVICE_TYPE_NAME = "U30";

        public DirisValueU30AvailableCfgSections(XElement xml_node_param)
            : base(xml_node_param)
        {
        }

        #region CDeviceValue override

        /// <summary>
        /// 对应设备的所有cfg section, 存到 CAvailableCfgSections 中
        /// </summary>
        protected override void AssingAvailableCfgSection()
        {
            // Each call replaces the list with a new one, so sections never pile up across calls.
            // Each entry pairs a section interface's full type name with its display name, in the
            // order shown.
            CAvailableCfgSections availableCfgSections = m_serviceValue as CAvailableCfgSections;

            //available sections
            availableCfgSections.ConfigurationSections = new List<ConfigurationSection>();
            availableCfgSections.ConfigurationSections.Add(new ConfigurationSection() { Type = typeof(ICfgSectionProductIdent).FullName, Name = "Product" });
            availableCfgSections.ConfigurationSections.Add(new ConfigurationSection() { Type = typeof(ICfgSectionNetwork).FullName, Name = "Network" });
            availableCfgSections.ConfigurationSections.Add(new ConfigurationSection() { Type = typeof(ICfgSectionMeasurement).FullName, Name = "Measurement" });
            availableCfgSections.ConfigurationSections.Add(new ConfigurationSection() { Type = typeof(ICfgSectionMemory).FullName, Name = "Memory" });
            availableCfgSections.ConfigurationSections.Add(new ConfigurationSection() { Type = typeof(ICfgSectionOutputAlarms).FullName, Name = "Alarms" });
            availableCfgSections.ConfigurationSections.Add(new ConfigurationSection() { Type = typeof(ICfgSectionQualityEvent).FullName, Name = "Events" });
            availableCfgSections.ConfigurationSections.Add(new ConfigurationSection() { Type = typeof(ICfgSectionCommands).FullName, Name = "Commands" });
        }

        #endregion
    }
}
