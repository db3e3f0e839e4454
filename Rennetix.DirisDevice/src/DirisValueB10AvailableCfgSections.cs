using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Rennetix.Services;
using Rennetix.Protocol;


namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Avaliable configuration sections Diris A/B10 Service Implementation Class
    /// This class defines the values of the Available Configuration Sections attribute and the functions necessary to manipulate a Avaliable configuration sections Diris A/B10  Service
    /// </summary>
    public class DirisValueB10AvailableCfgSections : DirisValueDirisMeterAvailableCfgSections
    {
        /// <summary>
        /// The constants
        /// </summary>
        private const string DEVICE_TYPE_NAME = "B10";
        /// <summary>
        /// XML attribute holding the minimum JBus version at which the multi-tariff section is
        /// offered.
        /// </summary>
        private const string JBUS_VERSION_MULTITARIFF = "JbusVersionMultitariff";

        /// <summary>
        /// The private attribute
        /// </summary>
        protected UInt16 m_JbusVersionMultitariff = 0;

        /// <summary>
        ///  Construcor function
        /// </summary>
        /// <param name="xml_node_param">The xml node configuration</param>
        public DirisValueB10AvailableCfgSections(XElement xml_node_param)
            : base(xml_node_param)
        {
            //Get the specific configuration part
            if (xml_node_param != null)
            {
                XAttribute attr = xml_node_param.Attribute(JBUS_VERSION_MULTITARIFF);

                if (attr != null)
                {
                    // An absent or unparsable attribute leaves the value at 0, which is passed as
                    // the minimum version to the availability check.
                    if (!UInt16.TryParse(attr.Value, out m_JbusVersionMultitariff))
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
        /// This function assigns all the available  configuration sections
        /// </summary>
        protected override void AssingAvailableCfgSection()
        {
            //Available Configuration Sections
            CAvailableCfgSections content = this.m_serviceValue as CAvailableCfgSections;

            // The list is rebuilt on every call, so the order here is the order the sections are
            // presented in.
            content.ConfigurationSections = new List<ConfigurationSection>();
            content.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(ICfgSectionNetwork).FullName, Name = "Network" });
            content.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(ICfgSectionLoads).FullName, Name = "Loads" });
            content.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(ICfgSectionMeasurement).FullName, Name = "Measurement" });
            content.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(ICfgSectionProductIdent).FullName, Name = "Product" });
            content.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(ICfgSectionIO).FullName, Name = "IO" });

            //Add com module 
            OptionModuleType[] optionModules = DirisValueCommonUtilityFunctions.GetOptionModulesConnectedOnNM(Cfg, Protocol);

            // Assumes the module array is non-null; a null result would throw here.
            if (optionModules.Any(p => p == OptionModuleType.COMModule))
            {
                content.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(ICfgSectionCOMModule).FullName, Name = "COM Module" });
            }

            if (DirisValueCommonUtilityFunctions.CheckTheAvailablityByJBusVersion(Cfg, Protocol, m_JbusVersionMultitariff))
            {
                content.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(ICfgSectionMultiTariff).FullName, Name = "MultiTariff" });
            }

            // Commands is added last so it stays at the end after the optional sections.
            content.ConfigurationSections.Add(new ConfigurationSection { Type = typeof(ICfgSectionCommands).FullName, Name = "Commands" });
        }
    }
}
