/*
 * Two device values each save a device configuration by writing one Modbus word to a register
 * whose address comes from XML rather than from the service StartAddress. Each constructor reads
 * the Address and Length attributes once and sets up a ModBusValue and a CSaveConfiguration as its
 * protocol and service values. WriteServiceForced checks that the incoming value is a
 * CSaveConfiguration, then sends one word to m_Address through the ProtocolModBus protocol. The
 * two classes differ only in the word they send and in the older variant's pause after the write.
 */
using Rennetix.Device;
using Rennetix.Driver;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;
using System.Threading;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Sends the save value 161 to the configured Address register. Length is parsed but the write
    /// always sends a single word.
    /// </summary>
    public class DirisValueSaveConfigurationNM : DeviceValue
    {
        /// <summary>
        /// Attribute names are matched exactly, including case, as LINQ to XML does with attribute
        /// names.
        /// </summary>
        protected const string XML_ATTR_ADDRESS = "Address";
        protected const string XML_ATTR_LENGTH = "Length";

        /// <summary>
        /// Each stays 0 when the node is null, the attribute is absent, or its text is not a whole
        /// number from 0 to 65535, because a failed TryParse writes 0 to its out field;
        /// Address="70000" therefore gives 0.
        /// </summary>
        protected ushort m_Address;
        protected ushort m_Length;

        protected const ushort SAVE_VALUE = 161;
        protected const ushort RESET_VALUE = 178;

        public DirisValueSaveConfigurationNM(XElement xml_node_param)
        {
            if (xml_node_param != null)
            {
                XAttribute oAddressAttribut = xml_node_param.Attribute(XML_ATTR_ADDRESS);
                if (oAddressAttribut != null)
                {
                    if (!ushort.TryParse(oAddressAttribut.Value, out m_Address))
                    {
                    }
                }
                else
                {
                }

                XAttribute oLengthAttribut = xml_node_param.Attribute(XML_ATTR_LENGTH);
                if (oLengthAttribut != null)
                {
                    if (!ushort.TryParse(oLengthAttribut.Value, out m_Length))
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

            // These are assigned on every path, including a null XML node, so the value objects
            // exist even when parsing found nothing.
            m_protoValue = new ModBusValue();
            m_serviceValue = new CSaveConfiguration();
        }

        protected override void UpdateServiceValue(Object cacheParam = null)
        {
        }

        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult oResult = null;

            ProtocolModBus.ProtocolModBus oModbus = protocol as ProtocolModBus.ProtocolModBus;
            // These casts give null instead of throwing; a protocol that is not a ProtocolModBus
            // reaches the Write call below as null and throws NullReferenceException there.
            ServiceModBusCfg oServiceModbus = service as ServiceModBusCfg;
            CSaveConfiguration valueToWrite = value as CSaveConfiguration;            

            // A value that is not a CSaveConfiguration sends nothing and returns null, not an
            // error result.
            if (valueToWrite != null)
            {                
                ushort[] reg = new ushort[1] {SAVE_VALUE};
                // The Modbus result is returned as it is, with no CmdResultOK wrapping, so a
                // caller sees the protocol's own success or failure result.
                oResult = oModbus.Write(s_dev_name, oServiceModbus, m_Address, reg);
            }

            return oResult;
        }
    }

    /// <summary>
    /// For older devices, this writes zero to the configured Address register instead of 161.
    /// </summary>
    public class DirisValueSaveConfigurationOldDirisDevice : DeviceValue
    {
        protected const string XML_ATTR_ADDRESS = "Address";
        protected const string XML_ATTR_LENGTH = "Length";

        protected ushort m_Address;
        protected ushort m_Length;
        
        protected const ushort RESET_VALUE = 0;

        public DirisValueSaveConfigurationOldDirisDevice(XElement xml_node_param)
        {
            if (xml_node_param != null)
            {
                XAttribute oAddressAttribut = xml_node_param.Attribute(XML_ATTR_ADDRESS);
                if (oAddressAttribut != null)
                {
                    // This parses the same way as the NM variant, so a bad or missing Address
                    // sends the write to register 0.
                    if (!ushort.TryParse(oAddressAttribut.Value, out m_Address))
                    {
                    }
                }
                else
                {
                }

                XAttribute oLengthAttribut = xml_node_param.Attribute(XML_ATTR_LENGTH);
                if (oLengthAttribut != null)
                {
                    if (!ushort.TryParse(oLengthAttribut.Value, out m_Length))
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

            m_protoValue = new ModBusValue();
            m_serviceValue = new CSaveConfiguration();
        }

        protected override void UpdateServiceValue(Object cacheParam = null)
        {
        }

        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult oResult = null;

            ProtocolModBus.ProtocolModBus oModbus = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg oServiceModbus = service as ServiceModBusCfg;
            CSaveConfiguration valueToWrite = value as CSaveConfiguration;

            if (valueToWrite != null)
            {
                // Only the word sent differs from the NM variant: zero is sent here in place of
                // 161.
                ushort[] reg = new ushort[1] { RESET_VALUE };
                oResult = oModbus.Write(s_dev_name, oServiceModbus, m_Address, reg);
                // Blocks the calling thread for 15 seconds after the write, even when the write
                // failed, so the device has time to act on it before further traffic.
                Thread.Sleep(15000);
            }

            // The sleep does not change this result, and it stays null when the value was not a
            // CSaveConfiguration, since then nothing is sent and no sleep happens.
            return oResult;
        }
    }
}
