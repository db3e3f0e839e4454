/*
 * Builds the list of configuration sections a G50 device offers. Some sections are fixed and
 * others depend on live reads from the device. The constructor reads two minimum JBUS version
 * thresholds from XML attributes. AssingAvailableCfgSection then reads the RF option register, the
 * device's JBUS version and the connected option modules through Protocol and Cfg, so it needs a
 * ModBus protocol that can talk to the device. Sections appear in the list in the order of the Add
 * calls.
 */
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;
using System.Xml.Linq;
using System.Collections.Generic;
using System.Linq;

namespace Rennetix.DirisDevice
{
    public class DirisValueG50AvailableCfgSections : DirisValueDirisMeterAvailableCfgSections
    {
        private const string DEVICE_TYPE_NAME = "G50";
        /// <summary>
        /// Register holding the RF option flag. It is read as one word, and only the value 1 adds
        /// the RF section.
        /// </summary>
        public const int RF_OPTION_START_ADDRESS = 0xC340;

        /// <summary>
        /// XML attribute names whose values give the lowest device JBUS version that supports
        /// multitariff and value recording.
        /// </summary>
        private const string JBUS_VERSION_MULTITARIFF = "JbusVersionMultitariff";
        private const string JBUS_VERSION_ValueRecording = "JbusVersionValueRecording";

        /// <summary>
        /// Stocke le numero de version du JBUS
        ///
        /// </summary>
        ///
        protected ushort m_JbusVersionMultitariff;
        /// <summary>
        /// Stocke le numero de version du JBUS
        ///
        /// </summary>
        ///
        protected ushort m_JbusVersionValueRecording;

        /// <summary>
        /// A missing attribute, or one that TryParse rejects (TryParse writes 0 on failure), leaves
        /// the threshold at 0. The version check then passes for any non-negative device version.
        /// </summary>
        public DirisValueG50AvailableCfgSections(XElement xml_node_param) : base(xml_node_param)
        {
            XAttribute xml_attribute;
            if (xml_node_param != null)
            {
                xml_attribute = xml_node_param.Attribute(JBUS_VERSION_MULTITARIFF);
                if (xml_attribute != null)
                {
                    if (!ushort.TryParse(xml_attribute.Value, out m_JbusVersionMultitariff))
                    {
                    }
                }
            }
            if (xml_node_param != null)
            {
                xml_attribute = xml_node_param.Attribute(JBUS_VERSION_ValueRecording);
                if (xml_attribute != null)
                {
                    if (!ushort.TryParse(xml_attribute.Value, out m_JbusVersionValueRecording))
                    {
                    }
                }
            }
        }

        protected override void AssingAvailableCfgSection()
        {
            CAvailableCfgSections cAvailableCfgSections = m_serviceValue as CAvailableCfgSections;
            // A fresh list is assigned on every call, so calling this again rebuilds the sections
            // instead of appending duplicates.
            cAvailableCfgSections.ConfigurationSections = new List<ConfigurationSection>();
            IList<ConfigurationSection> lstConfectSec = cAvailableCfgSections.ConfigurationSections;

            lstConfectSec.Add(new ConfigurationSection { Type = typeof(ICfgSectionEthernet).FullName, Name = "Ethernet" });
            lstConfectSec.Add(new ConfigurationSection { Type = typeof(ICfgSectionSNTPServer).FullName, Name = "SNTPServer" });
            lstConfectSec.Add(new ConfigurationSection { Type = typeof(ICfgSectionSMTPClient).FullName, Name = "SMTPClient" });

            // The cast needs Protocol to be a ProtocolModBus, because the RF option read below
            // goes through it directly.
            ProtocolModBus.ProtocolModBus protocol = Protocol as ProtocolModBus.ProtocolModBus;

            ushort[] optionRF = protocol.ReadOperation(RF_OPTION_START_ADDRESS, 1);
            // A failed read returns null, and then the RF section is simply left out.
            if (optionRF != null && optionRF[0] == 1)
            {
                lstConfectSec.Add(new ConfigurationSection { Type = typeof(ICfgSectionRF).FullName, Name = "RF" });
            }
            lstConfectSec.Add(new ConfigurationSection { Type = typeof(ICfgSectionOutputAlarms).FullName, Name = "Alarms" });
            // For example, if m_JbusVersionMultitariff is 5 and the device reports 4, MultiTariff
            // is skipped, but IO and AutoDetection are still added after it.
            int JBUSVesrionInRawValue = DirisValueCommonUtilityFunctions.GetJBUSVesrionInRawValue(Cfg, Protocol);
            if (JBUSVesrionInRawValue >= m_JbusVersionMultitariff)
            {
                lstConfectSec.Add(new ConfigurationSection { Type = typeof(ICfgSectionMultiTariff).FullName, Name = "MultiTariff" });
            }

            lstConfectSec.Add(new ConfigurationSection { Type = typeof(ICfgSectionIO).FullName, Name = "IO" });
            lstConfectSec.Add(new ConfigurationSection { Type = typeof(ICfgSectionAutoDetection).FullName, Name = "AutoDetection" });
            if (JBUSVesrionInRawValue >= m_JbusVersionValueRecording)
            {
                lstConfectSec.Add(new ConfigurationSection { Type = typeof(ICfgSectionMemory).FullName, Name = "Memory" });
            }

            // COM Module is offered only when one of the option modules reported on the device is
            // a Modbus serial slave interface.
            OptionModuleType[] lstOptionModules = DirisValueCommonUtilityFunctions.GetOptionModulesConnectedOnNM(Cfg, Protocol);
            if (lstOptionModules.Any(p => p == OptionModuleType.ModbusSerialSlaveInterface))
            {
                lstConfectSec.Add(new ConfigurationSection { Type = typeof(ICfgSectionCOMModule).FullName, Name = "COM Module" });
            }
            // Commands is added unconditionally and always ends the list.
            lstConfectSec.Add(new ConfigurationSection { Type = typeof(ICfgSectionCommands).FullName, Name = "Commands" });
        }
    }
}
