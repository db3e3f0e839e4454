/*
 * Reads and writes the device's LED on/off setting through one Modbus register at 34864. A read
 * maps the register word to a LedConfiguration and attaches the list of selectable values. A write
 * first unlocks the device, then writes the setting, then sends a save write, and it stops at the
 * first step that fails. UpdateServiceValue does nothing, so reads go only through
 * ReadServiceForced.
 */
using System;
using System.Xml.Linq;
using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.Services;
using System.Collections.Generic;


namespace Rennetix.DirisDevice
{
    public class DirisValueLedConfigurationCountisDigiware : DeviceValue
    {
        #region Constant        
        /// <summary>
        /// String forms of the register address and length that the read and the write use as
        /// numbers.
        /// </summary>
        private const string XML_ATTR_CTCALIBRATE_ADDRESS = "34864";
        private const string XML_ATTR_CTCALIBRATE_LEN = "1";

        /// <summary>
        /// Written, followed by a zero word, to the unlock register before the setting write.
        /// </summary>
        protected const ushort UNLOCK_REGISTER_VAL = 0x1AA9;
        /// <summary>
        /// Address of the save write; the same number is also the word written there.
        /// </summary>
        protected const ushort SAVE_REGISTER_ADDRESS = 0xE200;
        protected const ushort UNLOCK_REGISTER_ADDRESS = 0xE300;

        /// <summary>
        /// Prefix for the string ids of the selectable values, followed by the enum member name.
        /// </summary>
        protected const string LedConfigurationEnumStr = "LedConfigurationEnum_";

        private ushort m_ledConfiguration_Address = 0xE400;
        private ushort m_ledConfiguration_Len = 1;
        #endregion

        #region Constructor
        /// <summary>
        /// Performs the same setup as the parameterless constructor; the XML node does not affect
        /// anything.
        /// </summary>
        public DirisValueLedConfigurationCountisDigiware(XElement xml_node_param)
        {
            m_protoValue = new Rennetix.ProtocolModBus.ModBusValue();
            m_serviceValue = new CSectionContentLedConfigurationCountisDigiware();

        }
        #endregion Constructor

        #region Constructor
        public DirisValueLedConfigurationCountisDigiware()
        {
            m_protoValue = new Rennetix.ProtocolModBus.ModBusValue();
            m_serviceValue = new CSectionContentLedConfigurationCountisDigiware();

        }
        #endregion Constructor

        /// <summary>
        /// Left empty because ReadServiceForced sets the service value directly from the register.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {

        }

        protected UInt16[] GetCombinationRegisterValue(CSectionContentLedConfigurationCountisDigiware writeValue)
        {
            UInt16[] value = new UInt16[1];
            value[0] = Convert.ToUInt16(writeValue);
            return value;
        }

        /// <summary>
        /// Writes in three steps (unlock, setting, save) and returns the result of the last step
        /// attempted. A failed unlock or setting write is therefore returned as it is, and the
        /// later steps are skipped.
        /// </summary>
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Rennetix.Protocol.Protocol protocol)
        {
            ICmdResult commandResult = null;

            var modbus_protocol = protocol as Rennetix.ProtocolModBus.ProtocolModBus;

            var serviceCfgX = service as Rennetix.ProtocolModBus.ServiceModBusCfg;

            var serviceValueX = value as CSectionContentLedConfigurationCountisDigiware;
            if (serviceValueX != null)
            {
                // The unlock has to come before the setting write.
                commandResult = UnlockRegister(s_dev_name, service, value, protocol);
                if (commandResult != null && commandResult.Success)
                {
                    ushort[] writeValue = new ushort[1];

                    
                    if (commandResult != null && commandResult.Success)
                    {
                        writeValue = new ushort[1];
                        // LIGHTSOFF writes 0 and LIGHTSON writes 1.
                        writeValue[0] = SetLedConfiguration(serviceValueX.ledConfiguration);
                        commandResult = modbus_protocol.Write(s_dev_name, serviceCfgX, 34864, writeValue);
                        // The save is sent only after the setting write has succeeded.
                        if (commandResult != null && commandResult.Success)
                            commandResult = SaveRegister(s_dev_name, service, value, protocol);
                    }
                }
            }
            else
            {
                commandResult = new Rennetix.Protocol.CmdResult(s_dev_name, serviceCfgX.ServiceName, (int)ErrorCode.DEVICE_MEMORY_VALUE_NOT_SUFFICIENT);
            }
            return commandResult;
        }

        /// <summary>
        /// Writes one word to SAVE_REGISTER_ADDRESS and returns the protocol's Write result
        /// unchanged.
        /// </summary>
        protected ICmdResult SaveRegister(string s_dev_name, ServiceCfg service, CValue value, Rennetix.Protocol.Protocol protocol)
        {
            ICmdResult commandResult = null;
            var modbus_protocol = protocol as Rennetix.ProtocolModBus.ProtocolModBus;
            var serviceCfgX = service as Rennetix.ProtocolModBus.ServiceModBusCfg;
            ushort[] writeValue = new ushort[1];
            writeValue[0] = SAVE_REGISTER_ADDRESS;

            commandResult = modbus_protocol.Write(s_dev_name, serviceCfgX, SAVE_REGISTER_ADDRESS, writeValue);

            return commandResult;
        }

        /// <summary>
        /// Writes two words, UNLOCK_REGISTER_VAL followed by 0, starting at
        /// UNLOCK_REGISTER_ADDRESS.
        /// </summary>
        private ICmdResult UnlockRegister(string s_dev_name, ServiceCfg service, CValue value, Rennetix.Protocol.Protocol protocol)
        {
            ICmdResult commandResult = null;
            var modbus_protocol = protocol as Rennetix.ProtocolModBus.ProtocolModBus;
            var serviceCfgX = service as Rennetix.ProtocolModBus.ServiceModBusCfg;
            ushort[] writeValue = new UInt16[2];
            writeValue[0] = UNLOCK_REGISTER_VAL;
            writeValue[1] = 0;

            commandResult = modbus_protocol.Write(s_dev_name, serviceCfgX, UNLOCK_REGISTER_ADDRESS, writeValue);

            return commandResult;
        }


        /// <summary>
        /// Returns OK with the setting read; if the read fails, an error result is returned.
        /// </summary>
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ushort[] modbus_value = new UInt16[1];

            var modbus_protocol = this.Protocol as Rennetix.ProtocolModBus.ProtocolModBus;

            var serviceValueX = m_serviceValue as CSectionContentLedConfigurationCountisDigiware;

            // Reads one word from the same register that WriteServiceForced writes to.
            modbus_value = modbus_protocol.ReadOperation(34864, 1, null);
            if (modbus_value != null)
            {
                serviceValueX.ledConfiguration = GetLedConfiguration(modbus_value[0]);
                // The selectable list is rebuilt on every successful read.
                serviceValueX.AvailableLedConfigurationValues = GetAvailableLedConfigurationValues();
            }
            else
            {
                // When the read fails, the service value keeps its earlier contents.
                return new Rennetix.Protocol.CmdResult(s_dev_name, Cfg.ServiceName, (int)ErrorCode.PROTOCOL_READ_VALUE_ERROR);
            }

            return new Rennetix.Protocol.CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
        }


        /// <summary>
        /// Maps 0 to LIGHTSOFF and 1 to LIGHTSON; any other word falls back to the LIGHTSON
        /// default, so a word of 7 reads as on.
        /// </summary>
        private LedConfiguration GetLedConfiguration(UInt16 value)
        {
            LedConfiguration ledConfiguration = LedConfiguration.LIGHTSON;
            switch (value)
            {
                case 0:
                    ledConfiguration = LedConfiguration.LIGHTSOFF;
                    break;
                case 1:
                    ledConfiguration = LedConfiguration.LIGHTSON;
                    break;
            }
            return ledConfiguration;
        }

        /// <summary>
        /// Returns two entries, value 1 then value 0, each with the prefix followed by the member
        /// name; the numbers match what SetLedConfiguration writes.
        /// </summary>
        private IList<EnumValue> GetAvailableLedConfigurationValues()
        {
            var currentValues = new List<EnumValue>();
            currentValues.Add(new EnumValue { Value = 1, EnumStringId = LedConfigurationEnumStr + LedConfiguration.LIGHTSON.ToString() });
            currentValues.Add(new EnumValue { Value = 0, EnumStringId = LedConfigurationEnumStr + LedConfiguration.LIGHTSOFF.ToString() });
            return currentValues;
        }

        /// <summary>
        /// The inverse of GetLedConfiguration for the two known members; any other member writes 0.
        /// </summary>
        private UInt16 SetLedConfiguration(LedConfiguration ledConfiguration)
        {
            UInt16 value = 0;
            switch (ledConfiguration)
            {
                case LedConfiguration.LIGHTSOFF:
                    value = 0;
                    break;
                case LedConfiguration.LIGHTSON:
                    value = 1;
                    break;
            }
            return value;
        }
    }
}
