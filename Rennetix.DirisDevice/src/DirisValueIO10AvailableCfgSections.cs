/*
 * Lists the configuration sections an IO10 offers. The override replaces the section list of the
 * shared service value with six entries, each pairing an interface's full type name with a short
 * label, in the order they are added.
 */
using Rennetix.DirisDevice;
using Rennetix.Protocol;
using Rennetix.Services;
using Ixvetia.Framework.Extension;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    public class DirisValueIO10AvailableCfgSections : DirisValueDirisMeterAvailableCfgSections
    {
        const string DEVICE_TYPE_NAME = "IO10";

        public DirisValueIO10AvailableCfgSections(XElement xml_node_param)
            : base(xml_node_param)
        {
        }

        protected override void AssingAvailableCfgSection()
        {
            // m_serviceValue must already hold a CAvailableCfgSections, because the result of the
            // as cast is used on the next line without a null check.
            CAvailableCfgSections sect = m_serviceValue as CAvailableCfgSections;

            // A new list is built on every call, so repeated calls replace the sections instead of
            // adding them again.
            sect.ConfigurationSections = new List<ConfigurationSection>();

            // Type stores typeof(...).FullName, which is the namespace-qualified interface name,
            // and Name stores the short label.
            sect.ConfigurationSections.Add(new ConfigurationSection()
            {
                Type = typeof(ICfgSectionProductIdent).FullName,
                Name = "Product"
            });

            sect.ConfigurationSections.Add(new ConfigurationSection()
            {
                Type = typeof(ICfgSectionMeasurement).FullName,
                Name = "Measurement"
            });

            sect.ConfigurationSections.Add(new ConfigurationSection()
            {
                Type = typeof(ICfgSectionOutputAlarms).FullName,
                Name = "Alarms"
            });

            sect.ConfigurationSections.Add(new ConfigurationSection()
            {
                Type = typeof(ICfgSectionIO).FullName,
                Name = "IO"
            });

            sect.ConfigurationSections.Add(new ConfigurationSection()
            {
                Type = typeof(ICfgSectionMultiTariff).FullName,
                Name = "MultiTariff"
            });

            sect.ConfigurationSections.Add(new ConfigurationSection()
            {
                Type = typeof(ICfgSectionCommands).FullName,
                Name = "Commands"
            });
        }
    }
}
