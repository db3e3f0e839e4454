/*
 * Abstract base for configuration values whose register address and length come from the Address
 * and Length attributes of an XML node. It also has a helper that asks the device to save its
 * configuration by writing one fixed code to a fixed register, separate from m_Address.
 */
using Rennetix.Protocol;
using Rennetix.DCSDataAccessLayer;
using Rennetix.Device;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    public abstract class DirisValueDirisMeterA10Configuration : DeviceValue
    {
        protected const string XML_ATTR_ADDRESS = "Address";
        protected const string XML_ATTR_LENGTH = "Length";
        protected const ushort SAVE_REGISTER_ADDRESS = 0xe200; // 57856
        protected const ushort SAVE_VALUE = 161;

        /// <summary>
        /// Left at 0 when the node is null, the attribute is absent or it does not parse.
        /// </summary>
        protected ushort m_Address;
        protected ushort m_Length;

        public DirisValueDirisMeterA10Configuration(XElement xml_node_param)
        {

            if (xml_node_param != null)
            {
                XAttribute attrib = xml_node_param.Attribute(XML_ATTR_ADDRESS);
                if (attrib != null)
                {
                   if (!ushort.TryParse(attrib.Value, out m_Address))
                    {
                        // m_Address deja mis a zero
                    }
                }
                else
                {
                    // Address deja mis a zero
                }

                attrib = xml_node_param.Attribute(XML_ATTR_LENGTH);
                if (attrib != null)
                {
                    // An empty or negative Length such as -1 fails TryParse, which stores 0 in
                    // m_Length.
                    if (!ushort.TryParse(attrib.Value, out m_Length))
                    {
                        // m_Length deja mis a zero
                    }
                }
                else
                {
                    // Length deja mis a zero
                }
            }
            else
            {
                // tout est deja mis a 0
            }
        }
        protected ICmdResult SaveRegister(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult cmd_result = null;
            ProtocolModBus.ProtocolModBus p_mb = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg service_mb_cfg = service as ServiceModBusCfg;

            ushort[] write_val = new ushort[1];
            write_val[0] = SAVE_VALUE;
            // One register holding SAVE_VALUE is written at 0xe200, and the result of the write is
            // returned without being checked.
            cmd_result = p_mb.Write(s_dev_name, service_mb_cfg, SAVE_REGISTER_ADDRESS, write_val);
            return cmd_result;
        }
    }
}
