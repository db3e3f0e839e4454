/*
 * Builds the ordered list of configuration sections offered for the I31 device. Product, Network,
 * Measurement, Loads, Memory and Commands are always listed. Alarms is added only when the
 * device's version register reads at least JBUS_VERSION_SYSTEM_ALARMS. MultiTariff is added only
 * when the shared version check passes for the threshold read from the XML attribute into
 * m_JbusVersionMultitariff.
 */
using System.Collections.Generic;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    using Rennetix.ProtocolModBus;
    using Rennetix.Services;

    public class DirisValueI31AvailableCfgSections : DirisValueDirisMeterAvailableCfgSections
    {
        const string DEVICE_TYPE_NAME = "I31";
        const int JBUS_VERSION_ADDRESS = 50006;
        const int JBUS_VERSION_SYSTEM_ALARMS = 22;
        const string JBUS_VERSION_MULTITARIFF = "JbusVersionMultitariff";
        /// <summary>
        /// Minimum version for MultiTariff; it stays 0 when the node or attribute is missing, and
        /// TryParse also sets it to 0 when the value is malformed.
        /// </summary>
        protected ushort m_JbusVersionMultitariff;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="xml_node_param"></param>
        public DirisValueI31AvailableCfgSections(XElement xml_node_param) : base(xml_node_param)
        {
            XAttribute attr = null;
            if (xml_node_param != null)
            {
                attr = xml_node_param.Attribute(JBUS_VERSION_MULTITARIFF);
                if (attr != null)
                {
                    if (!ushort.TryParse(attr.Value, out m_JbusVersionMultitariff))
                    {
                    }
                }
                else
                {
                }
            }
            else
            {
            }
        }


        /// <summary>
        /// Assign available Cfg Section
        /// </summary>
        override protected void AssingAvailableCfgSection()
        {
            var cSec = (CAvailableCfgSections)m_serviceValue;

            // The list is rebuilt on each call, so sections from an earlier call do not carry
            // over.
            cSec.ConfigurationSections = new List<ConfigurationSection>();

            cSec.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(ICfgSectionProductIdent).FullName, Name = "Product" });

            cSec.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(ICfgSectionNetwork).FullName, Name = "Network" });

            cSec.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(ICfgSectionMeasurement).FullName, Name = "Measurement" });

            cSec.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(ICfgSectionLoads).FullName, Name = "Loads" });

            cSec.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(ICfgSectionMemory).FullName, Name = "Memory" });

            ushort[] l_version = null;
            var protocol = (ProtocolModBus)Protocol;
            // Reads one word from register 50006; a null read leaves out Alarms without any error,
            // and a version of 21 hides it while 22 shows it.
            l_version = protocol.ReadOperation(JBUS_VERSION_ADDRESS, 1);
            if (l_version != null && l_version[0] >= JBUS_VERSION_SYSTEM_ALARMS)
            {
                cSec.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(ICfgSectionOutputAlarms).FullName, Name = "Alarms" });
            }

            // The threshold goes to the shared version check together with Cfg and Protocol.
            if(DirisValueCommonUtilityFunctions.CheckTheAvailablityByJBusVersion(Cfg, Protocol, m_JbusVersionMultitariff))
            {
                cSec.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(ICfgSectionMultiTariff).FullName, Name = "MultiTariff" });
            }

            // Commands is added last, so it ends the list whatever the version checks decided.
            cSec.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(ICfgSectionCommands).FullName, Name = "Commands" });
        }
    }
}
