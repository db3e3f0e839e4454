using System.Collections.Generic;
using System.Xml.Linq;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Handles the Available Cfg. Sections for the Dedicated device by retrieving it from device
    /// </summary>
    public class DirisValueU20AvailableCfgSections : DirisValueDirisMeterAvailableCfgSections
    {
        #region Constructors
        /// <summary>
        /// Constructor taking the configuration
        /// </summary>
        /// <param name="xml_node_param">Configuration retrieved from the configuration file for handling the device</param>
        public DirisValueU20AvailableCfgSections(XElement xml_node_param) :
            base(xml_node_param)
        {
        }
        #endregion End of Constructors
        #region Protected Methods

        /// <summary>
        /// This method creates the CAvailableCfgSections object and the Configuration Section Object 
        /// present in the device for each type of 
        /// </summary>
        protected override void AssingAvailableCfgSection()
        {
            // The list is rebuilt on every call, so sections from earlier calls are never kept.
            CAvailableCfgSections ret_value_available_section =
                m_serviceValue as CAvailableCfgSections;

            // The order of the sections added here is the order in which they are listed.
            ret_value_available_section.ConfigurationSections = new List<ConfigurationSection> { };
            ret_value_available_section.ConfigurationSections.Add(new ConfigurationSection()
            {
                Type = typeof(ICfgSectionProductIdent).FullName,
                Name = "Product"
            });
            ret_value_available_section.ConfigurationSections.Add(new ConfigurationSection()
            {
                Type = typeof(ICfgSectionNetwork).FullName,
                Name = "Network"
            });
            ret_value_available_section.ConfigurationSections.Add(new ConfigurationSection()
            {
                Type = typeof(ICfgSectionMeasurement).FullName,
                Name = "Measurement"
            });
            ret_value_available_section.ConfigurationSections.Add(new ConfigurationSection()
            {
                Type = typeof(ICfgSectionMemory).FullName,
                Name = "Memory"
            });

            // The Alarms section depends on the JBUS version held in a single register.
            ushort[] jbus_data_buff = null;
            ProtocolModBus.ProtocolModBus pv = Protocol as ProtocolModBus.ProtocolModBus;
            jbus_data_buff = pv.ReadOperation(JBUS_VERSION_ADDRESS, 1);
            // A null read leaves out Alarms without an error; versions from
            // JBUS_VERSION_SYSTEM_ALARMS (13) upward include it.
            if (jbus_data_buff != null && jbus_data_buff[0] >= JBUS_VERSION_SYSTEM_ALARMS)
            {
                ret_value_available_section.ConfigurationSections.Add(new ConfigurationSection()
                {
                    Type = typeof(ICfgSectionOutputAlarms).FullName,
                    Name = "Alarms"
                });
            }

            // Commands always comes last in the list.
            ret_value_available_section.ConfigurationSections.Add(new ConfigurationSection()
            {
                Type = typeof(ICfgSectionCommands).FullName,
                Name = "Commands"
            });
        }
        #endregion End of Protected Methods
        #region Members
        private const string DEVICE_TYPE_NAME = "U20";

        /// <summary>
        /// JBUS register containing the version of the device.
        /// </summary>
        private const int JBUS_VERSION_ADDRESS = 0xC356;

        /// <summary>
        /// JBUS version from which the alarms section is available.
        /// </summary>
        private const int JBUS_VERSION_SYSTEM_ALARMS = 13;
        #endregion End of Members

    }
}
