/*
 * Configures multi-tariff settings for the EE100 on top of the B30 version, changing only the list
 * of tariff sources.
 */
using Rennetix.Manager;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System.Collections.Generic;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    public class DirisValueMultiTariffConfigurationEE100 : DirisValueMultiTariffConfigurationB30
    {
        public DirisValueMultiTariffConfigurationEE100(XElement xml_node_param)
            : base(xml_node_param)
        {
        }

        #region overriden methods

        /// <summary>
        /// Offers exactly two sources, Timeout and DIO2, each string id being SourceType followed
        /// by the enum member name.
        /// </summary>
        protected override IList<EnumValue> AssignAvailableTariffSources()
        {
            IList<EnumValue> availableTariffList = new List<EnumValue>();

            availableTariffList.Add(new EnumValue() { Value = (int)TariffSource.Timeout, EnumStringId = SourceType + TariffSource.Timeout.ToString() });
            availableTariffList.Add(new EnumValue() { Value = (int)TariffSource.DIO2, EnumStringId = SourceType + TariffSource.DIO2.ToString() });

            return availableTariffList;
        }

        #endregion overriden methods
    }
}
