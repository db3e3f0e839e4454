/*
 * Builds the list of configuration sections for the I33 device: Product, Network, Measurement and
 * Loads first, then Alarms only when the device's version register reads at least
 * JBUS_VERSION_SYSTEM_ALARMS, and Commands last. Unlike the I31 list, it has no Memory or
 * MultiTariff entry and reads no extra XML attribute.
 */
using System.Collections.Generic;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    using Rennetix.ProtocolModBus;
    using Rennetix.Services;

    public class DirisValueI33AvailableCfgSections : DirisValueDirisMeterAvailableCfgSections
    {
        const string DEVICE_TYPE_NAME = "I33";
        const int JBUS_VERSION_ADDRESS = 50006;
        const int JBUS_VERSION_SYSTEM_ALARMS = 22;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="xml_node_param"></param>
        public DirisValueI33AvailableCfgSections(XElement xml_node_param) : base(xml_node_param)
        {
        }


        /// <summary>
        /// Assign available Cfg Section
        /// </summary>
        override protected void AssingAvailableCfgSection()
        {
            var cSec = (CAvailableCfgSections)m_serviceValue;

            // Replaced on each call, so the result reflects only the latest version read.
            cSec.ConfigurationSections = new List<ConfigurationSection>();

            cSec.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(ICfgSectionProductIdent).FullName, Name = "Product" });

            cSec.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(ICfgSectionNetwork).FullName, Name = "Network" });

            cSec.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(ICfgSectionMeasurement).FullName, Name = "Measurement" });

            cSec.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(ICfgSectionLoads).FullName, Name = "Loads" });

            ushort[] l_version = null;
            var protocol = (ProtocolModBus)Protocol;
            // Reads one word at address 50006; if the read returns null or a value below 22,
            // Alarms is left out without any error.
            l_version = protocol.ReadOperation(JBUS_VERSION_ADDRESS, 1);
            if (l_version != null && l_version[0] >= JBUS_VERSION_SYSTEM_ALARMS)
            {
                cSec.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(ICfgSectionOutputAlarms).FullName, Name = "Alarms" });
            }

            cSec.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(ICfgSectionCommands).FullName, Name = "Commands" });
        }
    }
}
