/*
 * Adapts the inherited B30 multi-tariff configuration value by overriding only the set of tariff
 * sources it offers; construction passes the XML node straight to the base class.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using Rennetix.Services;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Allows to read and write DiRIS IO10 tariffs configuration
    /// </summary>
    public class DirisValueMultiTariffConfigurationIO10 : DirisValueMultiTariffConfigurationB30
    {
        public DirisValueMultiTariffConfigurationIO10(XElement xml_node_param)
            : base(xml_node_param)
        {
        }

        /// <summary>
        /// Builds a new list on each call with three entries in fixed order: manual, clock, then
        /// dry contact. Each string id is SourceType followed by the enum member's name.
        /// </summary>
        protected override IList<EnumValue> AssignAvailableTariffSources()
        {
            IList<EnumValue> avaibleTariffSources = new List<EnumValue>();
            avaibleTariffSources.Add(new EnumValue(){ Value = (int) TariffSource.MANUAL, EnumStringId = SourceType + TariffSource.MANUAL.ToString()});
            avaibleTariffSources.Add(new EnumValue(){ Value = (int) TariffSource.DIRIS_CLOCK, EnumStringId = SourceType + TariffSource.DIRIS_CLOCK.ToString()});
            avaibleTariffSources.Add(new EnumValue() { Value = (int) TariffSource.DRY_CONTACT, EnumStringId = SourceType + TariffSource.DRY_CONTACT.ToString() });
            return avaibleTariffSources;
        }
    }
}
