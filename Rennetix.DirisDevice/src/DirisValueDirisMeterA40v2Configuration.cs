/*
 * Abstract base for Diris A40 (v2) configuration values. It reads a register Address and Length
 * from the XML node, and commits settings by writing 0 to register 0x0600. It also checks over
 * Modbus whether any of four option slots (0x102 to 0x105) holds a given module code. The int
 * overload of CheckAvailableModuleExists wraps its code in a one-item list and calls the list
 * overload. That overload does one register read per call and stops at the first matching slot.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;

namespace Rennetix.DirisDevice
{
    public abstract class DirisValueDirisMeterA40v2Configuration : DeviceValue
    {
        protected const String XML_ATTR_ADDRESS = "Address";
        protected const String XML_ATTR_LENGTH = "Length";

        /// <summary>
        /// Four consecutive slot registers starting at 0x102, one per option module position.
        /// </summary>
        public const int OPTIONS_START_ADDRESS = 0x102;  // 1st option module address
        public const int OPTIONS_REGISTERS_LENGTH = 4;  // 1 register per module x 4 modules

        protected const ushort SAVE_REGISTER_ADDRESS = 0x0600;
        protected const ushort SAVE_VALUE = 0;

        protected ushort m_Address;
        protected ushort m_Length;

        public DirisValueDirisMeterA40v2Configuration(XElement xml_node_param)
        {
            // Missing, null or non-decimal attributes leave m_Address or m_Length at 0 silently.
            if (xml_node_param != null)
            {
                XAttribute attr_Address = xml_node_param.Attribute(XML_ATTR_ADDRESS);
                if (attr_Address != null)
                {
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
        /// Writes SAVE_VALUE to the save register as one register and returns that write's result;
        /// the value argument is unused.
        /// </summary>
        protected ICmdResult SaveRegister(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult result = null;

            var protocol2 = protocol as ProtocolModBus.ProtocolModBus;
            var serviceA10 = service as ServiceModBusCfg;

            ushort[] regValue = new ushort[1];
            regValue[0] = SAVE_VALUE;
            result = protocol2.Write(s_dev_name, serviceA10, SAVE_REGISTER_ADDRESS, regValue);          // Send request
            return result;
        }

        /// <summary>
        /// Empty override: no service value refresh here.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
        }
        /// <summary>
        /// Convenience overload: checks for a single module code by passing it as a one-element
        /// list.
        /// </summary>
        protected bool CheckAvailableModuleExists(ServiceCfg Cfg, Protocol.Protocol protocol, int optionModule)
        {
            return this.CheckAvailableModuleExists(Cfg, protocol, new List<int>() { optionModule });
        }
        /// <summary>
        /// Cfg is not used. Returns false when the read returns null or no slot matches. For
        /// example, codes {32, 48} against slots {0, 48, 0, 0} match at i = 1 and return true
        /// without checking slots 2 and 3.
        /// </summary>
        protected bool CheckAvailableModuleExists(ServiceCfg Cfg, Protocol.Protocol protocol, List<int> optionModule)
        {
            ushort[] config = null;
            bool exists = false;

            // The cast throws if the protocol is not Modbus; each call reads the device again,
            // with no caching.
            config = ((ProtocolModBus.ProtocolModBus)protocol).ReadOperation(OPTIONS_START_ADDRESS, OPTIONS_REGISTERS_LENGTH);
            if (config != null)
            {
                for (int i = 0; i < OPTIONS_REGISTERS_LENGTH; i++)
                {
                    // The register is widened to int so it compares directly with the module codes
                    // in the list.
                    if (optionModule.Any(p => p == (int)config[i]))
                    {
                        exists = true;
                        break;
                    }
                }
            }

            return exists;
        }
    }
}
