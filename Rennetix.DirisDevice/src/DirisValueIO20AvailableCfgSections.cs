/*
 * Lists the configuration sections offered for the IO20 device: product identity, IO, measurement,
 * alarms and commands. The base constructor and the rest of the service handling stay with the
 * parent class.
 */
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using io20 = Rennetix.Services;

namespace Rennetix.DirisDevice
{
    public class DirisValueIO20AvailableCfgSections : DirisValueDirisMeterAvailableCfgSections
    {
        private const string DEVICE_TYPE_NAME = "IO20";
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="xml_node_param">xml node reference</param>
        public DirisValueIO20AvailableCfgSections(XElement xml_node_param) : base(xml_node_param)
        {            
        }
        /// <summary>
        /// Assign Available Cfg sections 
        /// </summary>
        protected override void AssingAvailableCfgSection()
        {
            // Each call replaces the list with five entries in a fixed order. Each Type is the
            // full name of a section interface; for example, the IO entry carries the full name of
            // ICfgSectionIO. Each Name is a fixed label.
            CAvailableCfgSections cfg = m_serviceValue as CAvailableCfgSections;
            cfg.ConfigurationSections = new List<io20.ConfigurationSection>();
            cfg.ConfigurationSections.Add(new io20.ConfigurationSection() { Type = typeof(io20.ICfgSectionProductIdent).FullName,
                                                                            Name = "Product"});
            cfg.ConfigurationSections.Add(new io20.ConfigurationSection()
            {
                Type = typeof(io20.ICfgSectionIO).FullName,
                Name = "IO"
            });
            cfg.ConfigurationSections.Add(new io20.ConfigurationSection()
            {
                Type = typeof(io20.ICfgSectionMeasurement).FullName,
                Name = "Measurement"
            });

            cfg.ConfigurationSections.Add(new io20.ConfigurationSection()
            {
                Type = typeof(io20.ICfgSectionOutputAlarms).FullName,
                Name = "Alarms"
            });
            cfg.ConfigurationSections.Add(new io20.ConfigurationSection()
            {
                Type = typeof(io20.ICfgSectionCommands).FullName,
                Name = "Commands"
            });
        }
    }
}
