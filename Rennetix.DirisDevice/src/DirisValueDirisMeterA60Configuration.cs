/*
 * Base for DIRIS meter A60 configuration values. It reads a setting's Modbus Address and Length
 * from XML attributes and offers shared helpers to subclasses. SaveRegister writes SAVE_VALUE to
 * register 0xE200, and only if that write succeeds, ResetDevice writes RESET_VALUE to the same
 * register. CheckAvailableModuleExists reads four option registers starting at 0x0102 and reports
 * whether any of them equals one of the requested module codes.
 */
using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;
using System.Linq;
using System.Xml.Linq;
using System.Collections.Generic;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Device Class
    /// </summary>
    public abstract class DirisValueDirisMeterA60Configuration : DeviceValue
    {
        /// <summary> attribute name in xml file </summary>
        protected const string XML_ATTR_ADDRESS = "Address";
        /// <summary> attribute name in xml file </summary>
        protected const string XML_ATTR_LENGTH = "Length";

        /// <summary>
        /// CheckAvailableModuleExists reads these four consecutive registers in one call and
        /// compares each one against the requested codes.
        /// </summary>
        public const int OPTIONS_START_ADDRESS = 0x0102;
        public const int OPTIONS_REGISTERS_LENGTH = 4;


        /// <summary> Modbus value : address </summary>
        protected UInt16 m_Address;
        /// <summary> Modbus value : length </summary>
        protected UInt16 m_Length;

        /// <summary>
        /// Save and reset share this single register and differ only in the value written.
        /// </summary>
        protected const UInt16 SAVE_REGISTER_ADDRESS = 0xE200;

        protected const UInt16 SAVE_VALUE = 0xA1;

        protected const UInt16 RESET_VALUE = 0xB2;

        /// <summary>
        /// Constructor
        /// </summary>
        public DirisValueDirisMeterA60Configuration(XElement xml_node_param)
        {
            // A null node, a missing attribute or unparsable text all leave the field at 0,
            // because fields default to 0 and TryParse assigns 0 when it fails.
            if (xml_node_param != null)
            {
                XAttribute attr_a = xml_node_param.Attribute(XML_ATTR_ADDRESS);
                if (attr_a != null)
                {
                    if (!UInt16.TryParse(attr_a.Value, out m_Address)) { /*Problem*/ }
                }
                else { /*Problem*/ }

                attr_a = xml_node_param.Attribute(XML_ATTR_LENGTH);
                if (attr_a != null)
                {
                    if (!UInt16.TryParse(attr_a.Value, out m_Length)) { /*Problem*/ }
                }
                else { /*Problem*/ }
            }
            else { /*Problem*/ }
        }

        /// <summary>
        /// Values are only ever fetched by the subclasses' forced reads, and cacheParam is ignored.
        /// </summary>
        protected override void UpdateServiceValue(Object cacheParam = null)
        {
            /*Can't work with cache*/
        }

        protected ICmdResult SaveRegister(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult cmdResult = null;
            // Write data
            ProtocolModBus.ProtocolModBus protoModBus = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg mbService = service as ServiceModBusCfg;
            UInt16[] tb = new UInt16[1];
            tb[0] = SAVE_VALUE;
            // The save is a one-register write of SAVE_VALUE.
            cmdResult = protoModBus.Write(s_dev_name, mbService, SAVE_REGISTER_ADDRESS, tb);

            // The reset is sent only after a successful save. If the save fails, its result is
            // returned and no reset is attempted; on success, the returned result is the reset's.
            if (cmdResult != null && cmdResult.Success)
            {
                cmdResult = ResetDevice(s_dev_name, service, value, protocol);
            }
          
            return cmdResult;
        }

        protected ICmdResult ResetDevice(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult cmdResult = null;
            // Write data
            ProtocolModBus.ProtocolModBus protoModBus = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg mbService = service as ServiceModBusCfg;
            UInt16[] tb = new UInt16[1];
            tb[0] = RESET_VALUE;
            // Reset uses the same one-register write, with RESET_VALUE instead.
            cmdResult = protoModBus.Write(s_dev_name, mbService, SAVE_REGISTER_ADDRESS, tb);

            return cmdResult;
        }
        protected bool CheckAvailableModuleExists(ServiceCfg Cfg, Protocol.Protocol protocol, Int32 optionModule)
        {
           // The single code is wrapped in a one-item list so that both overloads share the same
           // read and scan.
           return CheckAvailableModuleExists(Cfg, protocol, new List<Int32>() { optionModule });

        }

        protected bool CheckAvailableModuleExists(ServiceCfg Cfg, Protocol.Protocol protocol, List<Int32> optionModule)
        {
            bool bResult = false;

            UInt16[] config = null;

            ProtocolModBus.ProtocolModBus protoMB = protocol as ProtocolModBus.ProtocolModBus;

            // Each call does a fresh read of the option registers; nothing is kept between checks.
            config = protoMB.ReadOperation(OPTIONS_START_ADDRESS, OPTIONS_REGISTERS_LENGTH);

            if (config != null)
            {
                // The scan stops at the first register whose value is in optionModule. For
                // example, registers {0, 5, 0, 0} with optionModule {5, 7} match at i = 1 and give
                // true.
                for (int i = 0; i < OPTIONS_REGISTERS_LENGTH; i++)
                {
                    if (optionModule.Any(p => p == config[i]))
                    {
                        bResult = true;
                        break;
                    }
                }
            }
            // A failed read returns null and is treated as no matching module, giving false.
            return bResult;
        }
    }
}
