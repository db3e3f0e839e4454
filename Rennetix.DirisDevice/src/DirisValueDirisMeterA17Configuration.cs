/*
 * Shared base for the register-block configuration values. It reads the Modbus start address and
 * word count from the Address and Length attributes of the XML node, and offers a helper that
 * writes one fixed word to one fixed register. Subclasses use m_Address and m_Length for their own
 * block reads and writes.
 */
using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.Services;
using System;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    public abstract class DirisValueDirisMeterA17Configuration : DeviceValue
    {
        #region constant and field definition
        protected const string XML_ATTR_ADDRESS = "Address";
        protected const string XML_ATTR_LENGTH = "Length";
        protected const ushort SAVE_REGISTER_ADDRESS = 57856;
        protected const ushort SAVE_VALUE = 161;
        /// <summary>
        /// Both fields stay 0 when the node is null, when the attribute is missing, or when its
        /// text does not parse as a ushort, since TryParse writes 0 on failure.
        /// </summary>
        protected ushort m_Address;

        protected ushort m_Length;
        #endregion

        #region CONSTRUCTOR
        public DirisValueDirisMeterA17Configuration(XElement xml_node_param)
        {
            if (xml_node_param != null)
            {
                XAttribute att = xml_node_param.Attribute(XML_ATTR_ADDRESS);
                if (att != null)
                {
                    ushort.TryParse(att.Value, out m_Address);
                }

                att = xml_node_param.Attribute(XML_ATTR_LENGTH);
                if (att != null)
                {
                    ushort.TryParse(att.Value, out m_Length);
                }

            }
        }
        #endregion
        #region Protected Methods

        /// <summary>
        /// Writes the single word SAVE_VALUE to SAVE_REGISTER_ADDRESS through the Modbus protocol
        /// and returns that write's result unchanged.
        /// </summary>
        protected ICmdResult SaveRegister(string s_dev_name, ServiceCfg service, CValue value, Rennetix.Protocol.Protocol protocol)
        {
            ICmdResult writeResult = null;
            ProtocolModBus.ProtocolModBus proto = protocol as ProtocolModBus.ProtocolModBus;
            ProtocolModBus.ServiceModBusCfg srv = service as ProtocolModBus.ServiceModBusCfg;
            ushort[] o_val = { SAVE_VALUE };
            writeResult = proto.Write(s_dev_name, srv, SAVE_REGISTER_ADDRESS, o_val);
            return writeResult;
        }
        #endregion

    }
}
