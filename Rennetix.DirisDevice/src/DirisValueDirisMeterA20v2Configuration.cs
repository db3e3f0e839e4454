/*
 * Abstract base for Diris A20 (v2) configuration values: it reads a register Address and Length
 * from the XML node and offers SaveRegister, which commits settings by writing 0 to register
 * 0x0600 over Modbus.
 */
using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    public abstract class DirisValueDirisMeterA20v2Configuration : DeviceValue
    {
        protected const String XML_ATTR_ADDRESS = "Address";
        protected const String XML_ATTR_LENGTH = "Length";

        /// <summary>
        /// Writing SAVE_VALUE (0) into this single register is the save command used by
        /// SaveRegister.
        /// </summary>
        protected const ushort SAVE_REGISTER_ADDRESS = 0x0600;
        protected const ushort SAVE_VALUE = 0;

        protected ushort m_Address;
        protected ushort m_Length;

        public DirisValueDirisMeterA20v2Configuration(XElement xml_node_param)
        {
            // A null node, a missing attribute or unparsable text all leave the field at 0, and
            // none of these cases is reported.
            if (xml_node_param != null)
            {
                XAttribute attr_Address = xml_node_param.Attribute(XML_ATTR_ADDRESS);
                if (attr_Address != null)
                {
                    // ushort.TryParse reads decimal text only, so hex such as "0x102" fails and
                    // m_Address ends up 0.
                    if (!ushort.TryParse(attr_Address.Value, out m_Address))
                    {
                    }
                }
                else
                {
                }

                XAttribute attr_Len = xml_node_param.Attribute(XML_ATTR_LENGTH);
                if (attr_Len != null)
                {
                    if (!ushort.TryParse(attr_Len.Value, out m_Length))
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
        /// The value argument is unused; the single-register write result is returned unchanged.
        /// The protocol must be ProtocolModBus and the service ServiceModBusCfg for the write to go
        /// through.
        /// </summary>
        protected ICmdResult SaveRegister(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult result = null;

            var protocol2 = protocol as Rennetix.ProtocolModBus.ProtocolModBus;
            var serviceA10 = service as ServiceModBusCfg;

            ushort[] regValue = new ushort[1];
            regValue[0] = SAVE_VALUE;
            result = protocol2.Write(s_dev_name, serviceA10, SAVE_REGISTER_ADDRESS, regValue);          // Send request
            return result;
        }

        /// <summary>
        /// Empty override: this base refreshes nothing in the service value.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
        }
    }
}
