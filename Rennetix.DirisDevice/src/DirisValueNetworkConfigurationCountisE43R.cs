/*
 * Variant of the E43 network configuration that offers a fixed choice of four CT primary ratings
 * and skips the firmware version read. ReadServiceForced sets AvailableCTPrimary on the cached
 * section, then reuses the base class's ReadForced for the register read and the result.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using Rennetix.Protocol;
using Rennetix.Services;

namespace Rennetix.DirisDevice
{
    public class DirisValueNetworkConfigurationCountisE43R : DirisValueNetworkConfigurationCountisE43
    {
        #region Constructors
        public DirisValueNetworkConfigurationCountisE43R(XElement xml_node_param) : base(xml_node_param)
        {
        }
        #endregion
        protected const string COUNTIS_CT_PRIMARY = "CountisE43CTPrimary_";

        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult result;
            var protocolModBus = Protocol as ProtocolModBus.ProtocolModBus;

            var sectionContentCountisE43 = m_serviceValue as CSectionContentNetworkCountisE43;
            // The list is rebuilt on each read before the registers are read, so it is set even
            // when the read fails.
            sectionContentCountisE43.AvailableCTPrimary = GetAvailableCTPrimaryValue();
            result = this.ReadForced(s_dev_name, this.Cfg, protocolModBus, sectionContentCountisE43);
            return result;
        }


        /// <summary>
        /// Getting list of available CT conversion values
        /// </summary>
        /// <returns>CT conversions</returns>
        private IList<EnumValue> GetAvailableCTPrimaryValue()
        {
            // The list is built on a temporary section object, and only the list is returned. It
            // holds the four ratings CTPrimary100, CTPrimary250, CTPrimary400 and CTPrimary600,
            // each with an EnumStringId such as "CountisE43CTPrimary_CTPrimary100".
            CSectionContentNetworkCountisE43 cSection = new CSectionContentNetworkCountisE43();
            cSection.AvailableCTPrimary = new List<EnumValue>();
            cSection.AvailableCTPrimary.Add(new EnumValue() { Value = (int)CountisE43CTPrimary.CTPrimary100, EnumStringId = COUNTIS_CT_PRIMARY + CountisE43CTPrimary.CTPrimary100.ToString() });
            cSection.AvailableCTPrimary.Add(new EnumValue() { Value = (int)CountisE43CTPrimary.CTPrimary250, EnumStringId = COUNTIS_CT_PRIMARY + CountisE43CTPrimary.CTPrimary250.ToString() });
            cSection.AvailableCTPrimary.Add(new EnumValue() { Value = (int)CountisE43CTPrimary.CTPrimary400, EnumStringId = COUNTIS_CT_PRIMARY + CountisE43CTPrimary.CTPrimary400.ToString() });
            cSection.AvailableCTPrimary.Add(new EnumValue() { Value = (int)CountisE43CTPrimary.CTPrimary600, EnumStringId = COUNTIS_CT_PRIMARY + CountisE43CTPrimary.CTPrimary600.ToString() });
            return cSection.AvailableCTPrimary;
        }
    }
}
