/*
 * Reads product identification, meaning the type string and version number, from one register
 * block and fills a CSectionContentProductIdentB30. Nothing is written, and a failed read gives
 * code -4.
 */
using System;
using System.Xml.Linq;
using Rennetix.Device;
using Rennetix.ProtocolModBus;
using Rennetix.Protocol;
using Rennetix.Services;

namespace Rennetix.DirisDevice
{
    public class DirisValueProductIdentConfigurationD30 : DirisValueDirisMeterG50Configuration
    {
        #region Constructors
        public DirisValueProductIdentConfigurationD30(XElement xml_node_param) : base(xml_node_param)
        {
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CSectionContentProductIdentB30();
        }
        #endregion

        protected override void UpdateServiceValue(object cacheParam = null)
        {
        }

        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult result = null;
            
            ProtocolModBus.ProtocolModBus protocolModBus = Protocol as ProtocolModBus.ProtocolModBus;
            CSectionContentProductIdentB30 sectionContentProductIdentB30 = m_serviceValue as CSectionContentProductIdentB30;
            ServiceModBusCfg modBusServiceConfig = this.Cfg as ServiceModBusCfg;

            // All fields come from this single read, which must span at least 58 registers for the
            // type copy below.
            var read_values = protocolModBus.ReadOperation(m_Address, m_Length);
            if (read_values != null)
            {
                // Address 40051 to 40058 - Product Type
                ushort[] reverseArrayRange = new ushort[8];
                // Eight registers from offset 50 hold the product type, which the reverse-word
                // helper turns into a string.
                Array.Copy(read_values, 50, reverseArrayRange, 0, 8);

                sectionContentProductIdentB30.Type = DirisValueCommonUtilityFunctions.GetStringFromWordsReverseValue(reverseArrayRange);

                // The registers at offsets 18 and 19 are joined in decimal with a dot, so values 3
                // and 12 give "3.12".
                sectionContentProductIdentB30.VersionNumber = string.Format("{0}.{1}", read_values[18].ToString(), read_values[19].ToString());

                // Do not know the address location of Identification field
                sectionContentProductIdentB30.Identification = string.Empty;
                // Identification is set to an empty string on every successful read.
                result = new CmdResultOK(s_dev_name, Cfg.ServiceName, this.ServiceValue);
            }
            else
            {
                result = new CmdResult(s_dev_name, Cfg.ServiceName, -4, string.Format("Unable to read the data"));
            }
            return result;
        }
    }
}
