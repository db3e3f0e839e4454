using log4net;
using Rennetix.Driver;
using Rennetix.Protocol;
using Rennetix.Services;
using System;
using System.Linq;
using System.Xml.Linq;
using Rennetix.ProtocolModBus;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// New class specially designed to complete the behaviour of ProductIdent service
    /// which extra address and length for description and the product netid.
    /// </summary>
    public class DirisValueProductIdentConfigurationNewA40 : DirisValueProductIdentConfigurationG50
    {
        /// <summary>
        /// The attributes for the NET ID address and length are declared here; the constructor below
        /// reads them into m_productNETIDAddress and m_productNETIDLength.
        /// </summary>
        protected const string XML_ATTR_NETID_ADDRESS = "AddressNetID";
        protected const string XML_ATTR_NETID_LENGTH = "LengthNetID";

        protected ushort m_productNETIDAddress;

        protected ushort m_productNETIDLength;

        /// <summary>
        /// Each unparsable or missing attribute leaves its address or length field at 0.
        /// </summary>
        public DirisValueProductIdentConfigurationNewA40(XElement xml_node_param) : base(xml_node_param)
        {
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CSectionContentProductIdentB30();
            if (xml_node_param != null)
            {
                XAttribute attr = xml_node_param.Attribute(XML_ATTR_DESCRIPTION_MASTER_ADDRESS);

                if (attr != null)
                {
                    ushort.TryParse(attr.Value, out m_productDescriptionAddress);
                }

                attr = xml_node_param.Attribute(XML_ATTR_DESCRIPTION_LENGTH);

                if (attr != null)
                {
                    ushort.TryParse(attr.Value, out m_productDescriptionLength);
                }

                // Extra LAN configuration view also consists of product NET ID info
                attr = xml_node_param.Attribute(XML_ATTR_NETID_ADDRESS);

                if (attr != null)
                {
                    ushort.TryParse(attr.Value, out m_productNETIDAddress);
                }

                attr = xml_node_param.Attribute(XML_ATTR_NETID_LENGTH);

                if (attr != null)
                {
                    ushort.TryParse(attr.Value, out m_productNETIDLength);
                }
            }
        }

        protected override void UpdateServiceValue(object cacheParam = null)
        {
            // nothing to do here...
        }

        /// <summary>
        /// Only the name read decides success; description, type, version and NET ID reads are
        /// optional and just leave the earlier values when they return null.
        /// </summary>
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult result = null;
            ushort[] regs;

            var objprotoval = (Protocol as ProtocolModBus.ProtocolModBus);
            var srandom = (m_serviceValue as CSectionContentProductIdentB30);

            var oservicemodbus = (Cfg as ProtocolModBus.ServiceModBusCfg);

            // The name comes from m_Address/m_Length, a separate block from the service
            // configuration range read further down.
            regs = objprotoval.ReadOperation(m_Address, m_Length);
            if (regs != null)
            {
                srandom.Name = DirisValueCommonUtilityFunctions.GetStringFromWordsReverseValue(regs);
                // Access extra variable of product address and length that extra two registers were filled up.
                regs = objprotoval.ReadOperation(m_productDescriptionAddress, m_productDescriptionLength);
                if (regs != null)
                    srandom.Description = DirisValueCommonUtilityFunctions.GetStringFromWordsReverseValue(regs);

                /* 
                 * The service configuration contains the register address and length,
                 * so, Type, VersionNumber and Identification are packaged in a sigle array and
                 * given to ReadOperation method to readout the result. Result's 8 values from index 50
                 * are for Model Configuration, 18th and 19th index value is for Version Ref
                 * and Identification starts from index 67th location.
                 */
                regs = objprotoval.ReadOperation(oservicemodbus.StartAddress, oservicemodbus.Len);
                // The block must span at least 69 registers, because indexes 67 and 68 are copied;
                // a shorter read would make Array.Copy throw.
                if (regs != null)
                {
                    ushort[] modelConfigurationArr = new ushort[8];
                    ushort[] identificationArr = new ushort[2];
                    // For example, regs[67..68] become identificationArr, and regs[50..57] hold
                    // the eight-word model string.
                    Array.Copy(regs, 67, identificationArr, 0, 2);
                    Array.Copy(regs, 50, modelConfigurationArr, 0, 8);
                    
                    srandom.Type = DirisValueCommonUtilityFunctions.GetStringFromWordsReverseValue(modelConfigurationArr);
                    // Version is formed from two raw registers, so 2 and 3 give "2.3".
                    srandom.VersionNumber = string.Format("{0}.{1}", regs[18].ToString(), regs[19].ToString());
                    srandom.Identification = DirisValueCommonUtilityFunctions.GetStringFromHexValue(identificationArr);
                }

                // Identification is replaced by the product NET ID when it can be read
                regs = objprotoval.ReadOperation(m_productNETIDAddress, m_productNETIDLength);
                if (regs != null)
                    srandom.Identification = DirisValueCommonUtilityFunctions.GetStringFromWordsReverseValue(regs);

                result = new Rennetix.Protocol.CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
            }
            else
                result = new Rennetix.Protocol.CmdResult(s_dev_name, Cfg.ServiceName, -4, String.Format("Unable to read the data"));

            return result;
        }

        /// <summary>
        /// The order is unlock, then name, then description, then save; a failure at any step
        /// returns -2 and skips the rest, so no save follows a partial write.
        /// </summary>
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult result = null;
            ushort[] regs;
            ushort[] sendRegs;
            var objprotoval = (protocol as ProtocolModBus.ProtocolModBus);
            var sModBuscfg = (service as ProtocolModBus.ServiceModBusCfg);

            var section_content = (value as CSectionContentProductIdentB30);
            if (section_content == null)
            {
                result = new Rennetix.Protocol.CmdResult(s_dev_name, sModBuscfg.ServiceName, -2);
                return result;
            }
            else
            {
                result = UnlockRegister(s_dev_name, service, value, protocol);
                if (result != null && result.Success)
                {
                    // name is a string with a max length of 16 registers (16 bits each)
                    regs = new ushort[16];
                    // Both name and description are fixed at 16 registers, so longer strings are
                    // limited to what fits in 16 words.
                    sendRegs = DirisValueCommonUtilityFunctions.GetWordsReverseValueFromString(section_content.Name, 16);
                    Array.Copy(sendRegs, 0, regs, 0, 16);
                    result = objprotoval.Write(s_dev_name, sModBuscfg, m_Address, regs);

                    if (result != null && result.Success)
                    {
                        // Write description value
                        regs = new ushort[16];
                        sendRegs = DirisValueCommonUtilityFunctions.GetWordsReverseValueFromString(section_content.Description, 16);
                        Array.Copy(sendRegs, 0, regs, 0, 16);
                        result = objprotoval.Write(s_dev_name, sModBuscfg, m_productDescriptionAddress, regs);
                        if (result != null && result.Success)
                        {
                            result = SaveRegister(s_dev_name, sModBuscfg, value, protocol);
                        }
                        else
                        {
                            result = new Rennetix.Protocol.CmdResult(s_dev_name, sModBuscfg.ServiceName, -2);
                        }

                    }
                    else
                    {
                        result = new Rennetix.Protocol.CmdResult(s_dev_name, sModBuscfg.ServiceName, -2);
                    }

                }
                else
                {
                    result = new Rennetix.Protocol.CmdResult(s_dev_name, sModBuscfg.ServiceName, -2);
                }
            }

            return result;
        }
    }
}
