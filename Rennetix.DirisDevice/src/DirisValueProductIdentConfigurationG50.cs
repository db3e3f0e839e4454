/*
 * Reads and writes a Modbus device's product identity: name, description, type, version and
 * MAC-based identification. The constructor takes the description and MAC register blocks from
 * optional XML attributes. ReadServiceForced fills the shared m_serviceValue in place from up to
 * four register reads. WriteServiceForced unlocks the device, writes the name and then the
 * description as 16-word blocks, and saves them. Type, version and identification are only read,
 * never written.
 */
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// class ValueProductIdentConfiguration
    /// implements the ValueConfiguration for the Product Ident configuration
    /// </summary>
    public class DirisValueProductIdentConfigurationG50 : DirisValueDirisMeterG50Configuration
    {
        /// <summary>
        /// These attribute names are looked up on the configuration element, and each value is
        /// parsed as a UInt16.
        /// </summary>
        protected const string XML_ATTR_DESCRIPTION_MASTER_ADDRESS = "AddressDesc";

        protected const string XML_ATTR_DESCRIPTION_LENGTH = "LengthDesc";

        protected const string XML_ATTR_MAC_ADDRESS = "AddressMAC";

        protected const string XML_ATTR_MAC_LENGTH = "LengthMAC";

        /// <summary>
        /// If the attribute is missing, or its text fails to parse (for example "abc" or "70000"),
        /// the field stays 0.
        /// </summary>
        protected UInt16 m_productDescriptionAddress;

        protected UInt16 m_productDescriptionLength;

        protected UInt16 m_productMACAddress;

        protected UInt16 m_productMACLength;
        
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="xml_node_param"></param>
        public DirisValueProductIdentConfigurationG50( XElement xml_node_param )
            : base( xml_node_param )
        {
            // ReadServiceForced casts m_serviceValue back to CSectionContentProductIdentB30, so
            // the two must stay the same type.
            m_protoValue = new ModBusValueList( );
            m_serviceValue = new CSectionContentProductIdentB30( );

            // read the configuration
            //---
            if( xml_node_param != null )
            {
                XAttribute attribute_addr = xml_node_param.Attribute( XML_ATTR_DESCRIPTION_MASTER_ADDRESS );
                if( attribute_addr != null )
                {
                    // The TryParse result is ignored, so a failed parse sets the field to 0
                    // without any error.
                    UInt16.TryParse( attribute_addr.Value, out m_productDescriptionAddress );
                }

                XAttribute attribute_length = xml_node_param.Attribute(XML_ATTR_DESCRIPTION_LENGTH);
                if (attribute_length != null)
                {
                    UInt16.TryParse(attribute_length.Value, out m_productDescriptionLength);
                }

                XAttribute attributeMACAddress = xml_node_param.Attribute(XML_ATTR_MAC_ADDRESS);
                if (attributeMACAddress != null)
                {
                    UInt16.TryParse(attributeMACAddress.Value, out m_productMACAddress);
                }

                XAttribute attributeMAClength = xml_node_param.Attribute(XML_ATTR_MAC_LENGTH);
                if (attributeMAClength != null)
                {
                    UInt16.TryParse(attributeMAClength.Value, out m_productMACLength);
                }
            }
        }

        /// <summary>
        /// Left empty, so no cache updates the value; it only changes through ReadServiceForced.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {

        }

        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult e_result = null;

            // The read relies on Protocol being a ProtocolModBus and Cfg being a ServiceModBusCfg.
            ProtocolModBus.ProtocolModBus proto = Protocol as ProtocolModBus.ProtocolModBus;
            CSectionContentProductIdentB30 pi_value = m_serviceValue as CSectionContentProductIdentB30;
            ServiceModBusCfg serviceModbusCfg = Cfg as ServiceModBusCfg;


            // Only this name read decides success. A later read that returns null leaves its field
            // unchanged, and the result is still OK.
            var value_regs = proto.ReadOperation(m_Address, m_Length) ;
            if (value_regs != null)
            {
                pi_value.Name = DirisValueCommonUtilityFunctions.GetStringFromWordsReverseValue(value_regs);

                var descValueRegisters = proto.ReadOperation(m_productDescriptionAddress, m_productDescriptionLength);
                if (descValueRegisters != null)
                {
                    pi_value.Description = DirisValueCommonUtilityFunctions.GetStringFromWordsReverseValue(descValueRegisters);
                }

                // Reads the whole block configured for the service. It must hold at least 58
                // words, because words 50 to 57 give the type and words 18 and 19 give the
                // version.
                var deviceRegs = proto.ReadOperation(serviceModbusCfg.StartAddress, serviceModbusCfg.Len);

                if (deviceRegs != null)
                {

                    ushort[] productTypeRegs = new ushort[8];
                    // Array.Copy throws an ArgumentException if deviceRegs has fewer than 58
                    // words.
                    Array.Copy(deviceRegs, 50, productTypeRegs, 0, 8);

                    pi_value.Type = DirisValueCommonUtilityFunctions.GetStringFromWordsReverseValue(productTypeRegs);
                    // Builds the version from two words as major.minor; for example, words 18 = 1
                    // and 19 = 4 give "1.4".
                    pi_value.VersionNumber = String.Format("{0}.{1}", deviceRegs[18].ToString(), deviceRegs[19].ToString());
                }

                var macValueRegisters = proto.ReadOperation(m_productMACAddress, m_productMACLength);
                if (macValueRegisters != null)
                {
                    pi_value.Identification = DirisValueCommonUtilityFunctions.GetStringFromWordsReverseValue(macValueRegisters);
                }

                // The result carries ServiceValue, the same object filled by the reads above.
                e_result = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
            }
            else
            {
                // If the name read returns null, no other read is attempted and the result has
                // code -4.
                e_result = new CmdResult(s_dev_name, Cfg.ServiceName, -4, string.Format("Unable to read the data"));
                return e_result;
            }

            return e_result;
        }

        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult e_result = null;
            ProtocolModBus.ProtocolModBus proto = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg serviceModbusCfg = service as ServiceModBusCfg;
            CSectionContentProductIdentB30 valueG50 = value as CSectionContentProductIdentB30;

            // Any value that is not a CSectionContentProductIdentB30 ends with code -2 before the
            // device is touched.
            if (valueG50 != null)
            {
                //g50 device is a locked device. Before writing to the device it should be unlocked.
                e_result = UnlockRegister(s_dev_name, service, value, protocol);
                if (e_result != null && e_result.Success)
                {
                    #region ProductName
                    // Write the name 
                    var valueRegs = new UInt16[16];
                    // The string is converted to 16 words. The copy needs at least 16 back, and
                    // the write is always 16 words, whatever m_Length is.
                    var nameValueRegs = DirisValueCommonUtilityFunctions.GetWordsReverseValueFromString(valueG50.Name, 16);
                    Array.Copy(nameValueRegs, 0, valueRegs, 0, 16);
                    // Writes to m_Address, the same address ReadServiceForced reads the name from.
                    e_result = proto.Write(s_dev_name, serviceModbusCfg, this.m_Address, valueRegs); ;
                    #endregion

                    #region ProductDescription
                    // Write the product description 
                    if (e_result != null && e_result.Success)
                    {
                        valueRegs = new UInt16[16];
                        var desValueRegs = DirisValueCommonUtilityFunctions.GetWordsReverseValueFromString(valueG50.Description, 16);
                        Array.Copy(desValueRegs, 0, valueRegs, 0, 16);
                        // Goes to the description address from the constructor, which is 0 if the
                        // attribute was absent.
                        e_result = proto.Write(s_dev_name, serviceModbusCfg, this.m_productDescriptionAddress, valueRegs); ;
                        if (e_result != null && e_result.Success)
                        {
                            //save  register
                            e_result = SaveRegister(s_dev_name, serviceModbusCfg, value, protocol);
                        }
                        else
                        {
                            // Every failure path returns -2, so which step failed is not kept in
                            // the result.
                            e_result = new CmdResult(s_dev_name, serviceModbusCfg.ServiceName, -2);
                            return e_result;
                        }
                    }
                    else
                    {
                        e_result = new CmdResult(s_dev_name, serviceModbusCfg.ServiceName, -2);
                        return e_result;
                    }
                    #endregion
                }
                else
                {
                    e_result = new CmdResult(s_dev_name, serviceModbusCfg.ServiceName, -2);
                    return e_result;
                }
            }
            else
            {
                e_result = new CmdResult(s_dev_name, serviceModbusCfg.ServiceName, -2);
                return e_result;
            }

            // Reached only after SaveRegister has run, so it returns that call's result.
            return e_result;
        }
    }
}
