/*
 * Holds a G50 meter configuration block located by the Address and Length attributes of its XML
 * node, and offers three helpers that send fixed command words over Modbus: unlock, save and
 * reset. Each helper casts the protocol and service to their Modbus types, builds a one- or
 * two-word array and returns the result of a single Write unchanged; the value argument is never
 * read. UpdateServiceValue does nothing.
 */
using System;

using System.Xml.Linq;

using Rennetix.Device;
using Rennetix.Services;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using LibErrorCode = Rennetix.Protocol.ErrorCode;

namespace Rennetix.DirisDevice
{
    public class DirisValueDirisMeterG50Configuration : DeviceValue
    {
        protected const ushort UNLOCK_REGISTER_ADDRESS = 0xE300;
        protected const string XML_ATTR_ADDRESS = "Address";
        protected const string XML_ATTR_LENGTH = "Length";
        protected const ushort SAVE_REGISTER_ADDRESS = 0xE200;

        /// <summary>
        /// Start register and word count of the block. Each stays 0 when its attribute is missing
        /// or fails to parse, since TryParse writes 0 on failure.
        /// </summary>
        protected ushort m_Address;
        protected ushort m_Length;
        /// <summary>
        /// Both command words go to SAVE_REGISTER_ADDRESS, so only the word written tells save from
        /// reset.
        /// </summary>
        protected const ushort SAVE_VALUE = 0xA1;
        protected const ushort RESET_VALUE = 0xB2;

        public DirisValueDirisMeterG50Configuration() : base()
        { }
        public DirisValueDirisMeterG50Configuration(XElement xml_node_param)
        {
            if (null != xml_node_param)
            {
                XAttribute attr = xml_node_param.Attribute(XML_ATTR_ADDRESS);
                if (null != attr)
                {
                    UInt16.TryParse(attr.Value, out m_Address);
                }

                attr = xml_node_param.Attribute(XML_ATTR_LENGTH);
                if (null != attr)
                {
                    UInt16.TryParse(attr.Value, out m_Length);
                }
            }
        }

        protected override void UpdateServiceValue(Object cacheParam = null)
        {
            ;
        }

        /// <summary>
        /// Writes 0x1AA9 followed by 0 into the two registers starting at UNLOCK_REGISTER_ADDRESS.
        /// The protocol has to be a ProtocolModBus, because the as-cast otherwise leaves modbus
        /// null.
        /// </summary>
        protected ICmdResult UnlockRegister(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult result = null;
            var modbus = protocol as ProtocolModBus.ProtocolModBus;
            var serv = service as ServiceModBusCfg;
            ushort[] regs;
            
            regs = new ushort[2];
            regs[0] = 0x1AA9;
            regs[1] = (ushort)0;

            result = modbus.Write(s_dev_name, serv, UNLOCK_REGISTER_ADDRESS, regs);

            return result;
        }

        protected ICmdResult SaveRegister(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult result = null;
            var modbus = protocol as ProtocolModBus.ProtocolModBus;
            var serv = service as ServiceModBusCfg;
            ushort[] regs;

            regs = new ushort[1];
            regs[0] = SAVE_VALUE;

            result = modbus.Write(s_dev_name, serv, SAVE_REGISTER_ADDRESS, regs);

            return result;
        }

        /// <summary>
        /// Uses the same register as SaveRegister, but writes RESET_VALUE as the word.
        /// </summary>
        protected ICmdResult ResetDevice(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult result = null;
            var modbus = protocol as ProtocolModBus.ProtocolModBus;
            var serv = service as ServiceModBusCfg;
            ushort[] regs;

            regs = new ushort[1];
            regs[0] = RESET_VALUE;

            result = modbus.Write(s_dev_name, serv, SAVE_REGISTER_ADDRESS, regs);

            return result;
        }
    }
}
