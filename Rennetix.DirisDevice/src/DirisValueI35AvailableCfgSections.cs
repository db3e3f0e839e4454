/*
 * Builds the list of configuration sections shown for an I35 meter. The constructor reads the Jbus
 * version from which multi-tariff is available. AssingAvailableCfgSection then replaces the
 * service's section list with a fixed, ordered set, adding MultiTariff only when
 * DirisValueCommonUtilityFunctions.CheckTheAvailablityByJBusVersion accepts that version for this
 * device's configuration and protocol.
 */
using System;
using System.Xml.Linq;
using Rennetix.Protocol;
using Rennetix.Services;
using System.Collections.Generic;

namespace Rennetix.DirisDevice
{
    public class DirisValueI35AvailableCfgSections : DirisValueDirisMeterAvailableCfgSections
    {
        #region Private       
        #endregion

        private const String DEVICE_TYPE_NAME = "I35";
        private const String JBUS_VERSION_MULTITARIFF = "JbusVersionMultitariff";

        /// <summary>
        /// Minimum Jbus version for the MultiTariff section; 0 when the JbusVersionMultitariff
        /// attribute is missing or is not a valid UInt16.
        /// </summary>
        protected UInt16 m_JbusVersionMultitariff;

        #region Constructors
        public DirisValueI35AvailableCfgSections(XElement xml_node_param):base(xml_node_param )
        {
            if (xml_node_param != null)
            {
                var attr = xml_node_param.Attribute(JBUS_VERSION_MULTITARIFF);
                if(attr!=null)
                { 
                 if(!UInt16.TryParse(attr.Value,out m_JbusVersionMultitariff))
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
        #endregion

        #region Override

       
        /// <summary>
        /// Assign service with only available enum values.
        /// </summary>
        protected override void AssingAvailableCfgSection()
        {
            // m_serviceValue must already be a CAvailableCfgSections, because the result of the
            // cast is used without a null check.
            CAvailableCfgSections tmpService = m_serviceValue as CAvailableCfgSections;

            // A new list is built on each call, so repeated calls never accumulate duplicate
            // sections.
            tmpService.ConfigurationSections = new List<ConfigurationSection>();

            // Sections are appended in this order: Product, Network, Measurement, Loads, Memory,
            // Alarms, then MultiTariff if available, Events and Commands. Each entry pairs the
            // section interface's full type name with a display name.
            tmpService.ConfigurationSections.Add(new ConfigurationSection()
            {
                Type = typeof(ICfgSectionProductIdent).FullName,
                Name = "Product"
            });
            tmpService.ConfigurationSections.Add(new ConfigurationSection()
            {
                Type = typeof(ICfgSectionNetwork).FullName,
                Name = "Network"
            });
            tmpService.ConfigurationSections.Add(new ConfigurationSection()
            {
                Type = typeof(ICfgSectionMeasurement).FullName,
                Name = "Measurement"
            });
            tmpService.ConfigurationSections.Add(new ConfigurationSection()
            {
                Type = typeof(ICfgSectionLoads).FullName,
                Name = "Loads"
            });
            tmpService.ConfigurationSections.Add(new ConfigurationSection()
            {
                Type = typeof(ICfgSectionMemory).FullName,
                Name = "Memory"
            });
            tmpService.ConfigurationSections.Add(new ConfigurationSection()
            {
                Type = typeof(ICfgSectionOutputAlarms).FullName,
                Name = "Alarms"
            });
            // Cfg, Protocol and the threshold are passed to the shared check; when it returns
            // false, the list has eight sections instead of nine.
            if(DirisValueCommonUtilityFunctions.CheckTheAvailablityByJBusVersion(Cfg, Protocol, m_JbusVersionMultitariff))
            {
                tmpService.ConfigurationSections.Add(new ConfigurationSection()
                {
                    Type = typeof(ICfgSectionMultiTariff).FullName,
                    Name = "MultiTariff"
                });
            }
            tmpService.ConfigurationSections.Add(new ConfigurationSection()
            {
                Type = typeof(ICfgSectionQualityEvent).FullName,
                Name = "Events"
            });
            tmpService.ConfigurationSections.Add(new ConfigurationSection()
            {
                Type = typeof(ICfgSectionCommands).FullName,
                Name = "Commands"
            });
        }

        #endregion
    }

}
