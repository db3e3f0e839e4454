/*
 * Tells callers which configuration sections a Diris A10 meter offers. The forced read passes the
 * device type name to the inherited ReadServiceForcedNewDirisDevices. The
 * AssingAvailableCfgSection override fills the shared m_serviceValue with a fixed list. This class
 * reads no registers itself, so the list it builds is the same for every A10.
 */
using log4net;
using log4net.Config;
using Ixvetia.Framework.Extension;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    public class DirisValueA10AvailableCfgSections : DirisValueDirisMeterAvailableCfgSections
    {
        /// <summary>
        /// A10 device type from device table
        /// </summary>
        private const string DEVICE_TYPE_NAME = "Diris A10";


        /// <summary>
        /// DirisValueA10AvailableCfgSections constructor
        /// </summary>
        /// <param name="xml_node_param">the param of ctor</param>
        public DirisValueA10AvailableCfgSections(XElement xml_node_param)
            : base(xml_node_param)
        {
        }

        /// <summary>
        /// ReadServiceForced
        /// </summary>
        /// <param name="s_dev_name">device name</param>
        /// <param name="param">param</param>
        /// <returns>cmd result</returns>
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            // The base helper gets the fixed type name instead of anything from param, which this
            // override ignores.
            return ReadServiceForcedNewDirisDevices(s_dev_name, DEVICE_TYPE_NAME);
        }


        /// <summary>
        /// Get config section types a10 device
        /// </summary>
        protected override void AssingAvailableCfgSection()
        {
            CAvailableCfgSections servicefinalvalue = m_serviceValue as CAvailableCfgSections;
            // A fresh list replaces any earlier one, so repeated calls never pile up duplicate
            // entries. The cast requires m_serviceValue to be a CAvailableCfgSections, or the
            // assignment hits a null reference.
            servicefinalvalue.ConfigurationSections = new List<ConfigurationSection>();

            // Each entry pairs an interface's full type name with a short display name. The A10
            // always offers these four sections in this order, Pulse included.
            servicefinalvalue.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(ICfgSectionNetwork).FullName, Name = "Network" });
            servicefinalvalue.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(ICfgSectionMeasurement).FullName, Name = "Measurement" });
            servicefinalvalue.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(ICfgSectionPulseOutputs).FullName, Name = "Pulse" });
            servicefinalvalue.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(ICfgSectionCommands).FullName, Name = "Commands" });
        }
    }

}
