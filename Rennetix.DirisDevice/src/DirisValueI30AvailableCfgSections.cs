/*
 * Builds the list of configuration sections shown for the device and stores it in the inherited
 * service value. Product, Network, Measurement and Loads are always added, in that order. Alarms
 * is added only when a one-register Modbus read at 50006 returns a value of at least 22. Commands
 * is always added last. This is the only section list here that depends on a live read from the
 * device.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using Rennetix.Protocol;
using Rennetix.Services;

namespace Rennetix.DirisDevice
{
    public class DirisValueI30AvailableCfgSections : DirisValueDirisMeterAvailableCfgSections
    {
        //DEVICE
        /// <summary>
        /// The device type name
        /// </summary>
        private const string DEVICE_TYPE_NAME = "I30";

        /// <summary>
        /// The j bus version in the address "50006"
        /// </summary>
        private const int JBUS_VERSION_ADDRESS = 50006;

        /// <summary>
        /// The minimum j bus version needed for system alarms
        /// </summary>
        private const int JBUS_VERSION_SYSTEM_ALARMS = 22;


        public DirisValueI30AvailableCfgSections(XElement xml_node_param)
            : base(xml_node_param)
        {
        }

        /// <summary>
        /// Assings the available CFG section.
        /// </summary>
        override protected void AssingAvailableCfgSection()
        {
            // The inherited service value must already be a CAvailableCfgSections. The as-cast
            // gives null for any other type, and the next line would then fail.
            CAvailableCfgSections availableCfgSection = m_serviceValue as CAvailableCfgSections;

            // A new list replaces any earlier one, so calling this again does not add duplicate
            // sections.
            availableCfgSection.ConfigurationSections = new List<ConfigurationSection>();

            // Product
            availableCfgSection.ConfigurationSections.Add(new ConfigurationSection{Type = typeof(ICfgSectionProductIdent).FullName, Name ="Product"});

            // Network
            availableCfgSection.ConfigurationSections.Add(new ConfigurationSection{Type = typeof(ICfgSectionNetwork).FullName, Name = "Network"});

            // Measurement
            availableCfgSection.ConfigurationSections.Add(new ConfigurationSection{Type = typeof(ICfgSectionMeasurement).FullName, Name ="Measurement"});

            // Loads
            availableCfgSection.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(ICfgSectionLoads).FullName, Name = "Loads" });

            // Alarms

            ushort[] listUInt16Values;

            listUInt16Values = null;

            // Protocol must be a ProtocolModBus instance for the read below. The as-cast yields
            // null for any other protocol type.
            ProtocolModBus.ProtocolModBus protocolModBus = Protocol as ProtocolModBus.ProtocolModBus;
            // Reads a single register. A null result stands for a failed read.
            listUInt16Values = protocolModBus.ReadOperation(JBUS_VERSION_ADDRESS, 1, null);

            // A failed read leaves out Alarms rather than raising an error. For example, a value
            // of 21 gives five sections, while 22 puts Alarms between Loads and Commands for six
            // in total.
            if (listUInt16Values != null && listUInt16Values[0] >= JBUS_VERSION_SYSTEM_ALARMS)
            {
                availableCfgSection.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(ICfgSectionOutputAlarms).FullName, Name = "Alarms" });
            }

            //Commands
            availableCfgSection.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(ICfgSectionCommands).FullName, Name = "Commands" });
        }
    }
}
