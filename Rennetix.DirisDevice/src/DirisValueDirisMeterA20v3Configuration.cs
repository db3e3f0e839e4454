/*
 * Abstract base for Diris A20 (v3) configuration values. It reads a register Address and Length
 * from XML attributes, where a null node, a missing attribute or non-decimal text leaves the field
 * at 0. SaveRegister commits settings by writing 0xA1 to register 0xE200. Only if that write
 * succeeds, it calls ResetDevice, which writes 0xB2 to the same register so the device restarts
 * with the saved configuration.
 */
using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    public abstract class DirisValueDirisMeterA20v3Configuration : DeviceValue
    {
        protected const String XML_ATTR_ADDRESS = "Address";
        protected const String XML_ATTR_LENGTH = "Length";

        /// <summary>
        /// One command register carries both the save code and the reset code; which action happens
        /// depends only on the value written.
        /// </summary>
        protected const ushort SAVE_REGISTER_ADDRESS = 0xE200;     // 57856 [0xE200 .. OxE2FF]
        protected const ushort SAVE_VALUE = 0xA1;                     // 161
        protected const ushort RESET_VALUE = 0xB2;                    // 178

        protected ushort m_Address;
        protected ushort m_Length;

        public DirisValueDirisMeterA20v3Configuration(XElement xml_node_param)
        {
            if (xml_node_param != null)
            {
                XAttribute attr_Address = xml_node_param.Attribute(XML_ATTR_ADDRESS);
                if (attr_Address != null)
                {
                    // Decimal text only; a failed parse leaves m_Address at 0 without any error.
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
        /// The reset is sent only after a successful save, so a failed save never reboots the
        /// device. The returned result is the reset's when it ran, otherwise the save's, which may
        /// be null.
        /// </summary>
        protected ICmdResult SaveRegister(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult result = null;

            var protocol2 = protocol as Rennetix.ProtocolModBus.ProtocolModBus;
            var serviceA10 = service as ServiceModBusCfg;

            ushort[] regValue = new ushort[1];
            regValue[0] = SAVE_VALUE;
            result = protocol2.Write(s_dev_name, serviceA10, SAVE_REGISTER_ADDRESS, regValue);          // Send request

            // reset / reboot the device
            if (result != null && result.Success)
                result = ResetDevice(s_dev_name, service, value, protocol);

            return result;
        }

        /// <summary>
        /// Writes RESET_VALUE (0xB2) as a single register; the value argument is unused and the
        /// write result is returned as-is.
        /// </summary>
        protected ICmdResult ResetDevice(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult result = null;

            var protocol2 = protocol as Rennetix.ProtocolModBus.ProtocolModBus;
            var serviceA10 = service as ServiceModBusCfg;

            ushort[] regValue = new ushort[1];
            regValue[0] = RESET_VALUE;
            result = protocol2.Write(s_dev_name, serviceA10, SAVE_REGISTER_ADDRESS, regValue);          // Send request

            return result;
        }

        /// <summary>
        /// Empty override: nothing is refreshed at this level.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
        }
    }
}
