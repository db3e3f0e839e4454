/*
 * Reads and writes a meter's Ethernet and serial-link settings through three Modbus register
 * blocks and keeps them in a CSectionContentEthernetD70. The main block at m_Address holds the IP
 * address, subnet mask and gateway as two words each, and a DHCP flag in register 6; by default
 * the overridable hooks also map a DNS address to registers 8 and 9. The master block holds baud
 * rate, stop bit and parity, and the slave block holds the slave ID. ReadServiceForced decodes all
 * three blocks, while WriteServiceForced unlocks the device, writes master, main and slave blocks
 * in that order and then saves.
 */
using System;
using System.Xml.Linq;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Device;
using Rennetix.Services;
using System.Collections.Generic;
using System.Net;

namespace Rennetix.DirisDevice
{
    public class DirisValueEthernetConfigurationNewA40 : DirisValueDirisMeterG50Configuration
    {
        /// <summary>
        /// XML attribute names for the block holding the serial settings (master) and the block
        /// holding the slave ID (slave); each is parsed into the matching ushort field below.
        /// </summary>
        protected const string XML_ATTR_MODBUS_MASTER_ADDRESS = "AddressModbusMaster";
        protected const string XML_ATTR_MODBUS_MASTER_LENGTH = "LengthModbusMaster";

        protected const string XML_ATTR_MODBUS_SLAVE_ADDRESS = "AddressModbusSlave";
        protected const string XML_ATTR_MODBUS_SLAVE_LENGTH = "LengthModbusSlave";

        /// <summary>
        /// Start register and register count of the serial-settings block; both stay 0 when the
        /// attribute is missing or is not a valid 16-bit unsigned number.
        /// </summary>
        protected ushort m_modbusMasterAddress;
        protected ushort m_modbusMasterLength;

        /// <summary>
        /// Start register and count of the block whose first register is the slave ID, with the
        /// same 0 default as the master fields.
        /// </summary>
        protected ushort m_modbusSlaveAddress;
        protected ushort m_modbusSlaveLength;

        /// <summary>
        /// Prefix of the string IDs in the baud-rate list, so 9600 gets "BaudRate_" + "B9600".
        /// </summary>
        protected const string BaudRateStr = "BaudRate_";

        /// <summary>
        /// The base constructor runs first, then the protocol and service values are replaced with
        /// a Modbus list and an Ethernet content object for this type to fill. A null node leaves
        /// all four block fields at 0.
        /// </summary>
        public DirisValueEthernetConfigurationNewA40(XElement xml_node_param)
            : base(xml_node_param)
        {
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CSectionContentEthernetD70();

            if (xml_node_param != null)
            {
                XAttribute attr = xml_node_param.Attribute(XML_ATTR_MODBUS_MASTER_ADDRESS);
                if (attr != null)
                {
                    // On failure TryParse writes 0, so a malformed value such as "abc" or "70000"
                    // (above 65535) gives 0, the same as a missing attribute.
                    if (!UInt16.TryParse(attr.Value, out m_modbusMasterAddress)) { }
                }
                else { }

                attr = xml_node_param.Attribute(XML_ATTR_MODBUS_MASTER_LENGTH);
                if (attr != null)
                {
                    if (!UInt16.TryParse(attr.Value, out m_modbusMasterLength)) { }
                }
                else { }

                attr = xml_node_param.Attribute(XML_ATTR_MODBUS_SLAVE_ADDRESS);
                if (attr != null)
                {
                    if (!UInt16.TryParse(attr.Value, out m_modbusSlaveAddress)) { }
                }
                else { }

                attr = xml_node_param.Attribute(XML_ATTR_MODBUS_SLAVE_LENGTH);
                if (attr != null)
                {
                    if (!UInt16.TryParse(attr.Value, out m_modbusSlaveLength)) { }
                }
                else { }
            }
            else { }
        }

        /// <summary>
        /// Empty override, so the base refresh does nothing here; the service value changes through
        /// ReadServiceForced and WriteServiceForced.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
        }

        /// <summary>
        /// Returns CmdResultOK carrying ServiceValue when the main block can be read, and error -4
        /// when that first read returns null. A null result from the master or slave read leaves
        /// those fields as they were and still returns OK.
        /// </summary>
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult cmdResult = null;
            ushort[] values;

            // Requires Protocol to be the Modbus protocol and m_serviceValue a
            // CSectionContentEthernetD70; otherwise these casts give null and the calls below
            // throw.
            Rennetix.ProtocolModBus.ProtocolModBus protocol = Protocol as Rennetix.ProtocolModBus.ProtocolModBus;
            CSectionContentEthernetD70 config = m_serviceValue as CSectionContentEthernetD70;
            values = protocol.ReadOperation(m_Address, m_Length);
            if (values != null)
            {
                config.IPAddress = (values[0] >> 8) + "." + (byte)values[0] + "." + (values[1] >> 8) + "." + (byte)values[1];
                config.SubnetMask = (values[2] >> 8) + "." + (byte)values[2] + "." + (values[3] >> 8) + "." + (byte)values[3];
                config.GateWay = (values[4] >> 8) + "." + (byte)values[4] + "." + (values[5] >> 8) + "." + (byte)values[5];
                config.DHCP = GetDHCP(values[6]);
                // The default hook reads registers 8 and 9, so the main block must hold at least
                // ten registers or indexing throws.
                AssignDerivedFields(values);

                values = protocol.ReadOperation(m_modbusMasterAddress, m_modbusMasterLength);
                if (values != null)
                {
                    // The list of selectable rates is set only when the serial block was read,
                    // together with the decoded current values from its registers 0 to 2.
                    config.AvailableBaudRate = AssignAvailableBaudRate();
                    config.CommunicationBaudRate = GetBaudRate(values[0]);
                    config.CommunicationStopBit = CommonConfigEnum.GetNMStopBit(values[1]);
                    config.CommunicationParity = CommonConfigEnum.GetParity(values[2]);
                }

                values = protocol.ReadOperation(m_modbusSlaveAddress, m_modbusSlaveLength);
                if (values != null)
                {
                    // Only the low byte of the first register is kept, so 0x0102 becomes 2.
                    config.SlaveID = (byte)values[0];
                }

                cmdResult = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
            }
            else
            {
                cmdResult = new CmdResult(s_dev_name, Cfg.ServiceName, -4, string.Format("Unable to read the data"));
            }

            return cmdResult;
        }

        /// <summary>
        /// Overridable hook for main-block registers past the DHCP flag. Here it formats registers
        /// 8 and 9 as the DNS address, high byte first like the IP address, and pairs with
        /// AssignDerivedFieldsRegs on the write side.
        /// </summary>
        protected virtual void AssignDerivedFields(ushort[] regs)
        {
            CSectionContentEthernetD70 content = m_serviceValue as CSectionContentEthernetD70;
            content.DNSIPAddress = (regs[8] >> 8) + "." + (byte)regs[8] + "." + (regs[9] >> 8) + "." + (byte)regs[9];
        }

        /// <summary>
        /// Builds a new list of five fixed rates, 9600 to 115200, on each call; subclasses can
        /// override it to offer other rates.
        /// </summary>
        protected virtual List<EnumValue> AssignAvailableBaudRate()
        {
            List<EnumValue> enumValues = new List<EnumValue>();
            enumValues.Add(new EnumValue { Value = 9600, EnumStringId = BaudRateStr + BaudRate.B9600.ToString() });
            enumValues.Add(new EnumValue { Value = 19200, EnumStringId = BaudRateStr + BaudRate.B19200.ToString() });
            enumValues.Add(new EnumValue { Value = 38400, EnumStringId = BaudRateStr + BaudRate.B38400.ToString() });
            enumValues.Add(new EnumValue { Value = 57600, EnumStringId = BaudRateStr + BaudRate.B57600.ToString() });
            enumValues.Add(new EnumValue { Value = 115200, EnumStringId = BaudRateStr + BaudRate.B115200.ToString() });

            return enumValues;
        }

        /// <summary>
        /// Register value 1 means Automatic; 0 and any other value read as Manual.
        /// GetSuitableDHCPValueforEnum maps the other way.
        /// </summary>
        private DHCP GetDHCP(ushort val)
        {
            if (val == 1)
            {
                return DHCP.Automatic;
            }
            return DHCP.Manual;
        }

        /// <summary>
        /// Overridable decoding of the baud-rate register, paired with
        /// GetSuitableBaudRateValueforEnum for writes.
        /// </summary>
        protected virtual BaudRate GetBaudRate(ushort regVal)
        {
            return CommonConfigEnum.GetBaudRate(regVal);
        }

        /// <summary>
        /// Each step runs only when the one before succeeded: type check, unlock, serial block,
        /// main block, slave ID, save. Any failure, including a value of the wrong type, becomes a
        /// CmdResult with code -2, so the failing step's own result is not passed on. A failure
        /// after the first write leaves the blocks already written in place.
        /// </summary>
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Rennetix.Protocol.Protocol protocol)
        {
            ICmdResult cmdResult = null;
            ushort[] regs, convertReg;

            Rennetix.ProtocolModBus.ProtocolModBus protocolModBus = protocol as Rennetix.ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg modbusService = service as ServiceModBusCfg;
            CSectionContentEthernetD70 ethernetConfig = value as CSectionContentEthernetD70;
   
            if (ethernetConfig != null)
            {
                cmdResult = UnlockRegister(s_dev_name, service, value, protocol);
                if (cmdResult != null && cmdResult.Success)
                {
                    // Three registers in the order the read side decodes them: baud rate, stop
                    // bit, parity.
                    regs = new ushort[3];
                    regs[0] = GetSuitableBaudRateValueforEnum(ethernetConfig.CommunicationBaudRate);
                    regs[1] = CommonConfigEnum.GetSuitableStopBitValueforEnum(ethernetConfig.CommunicationStopBit);
                    regs[2] = CommonConfigEnum.GetSuitableParityValueforEnum(ethernetConfig.CommunicationParity);

                    cmdResult = protocolModBus.Write(s_dev_name, modbusService, m_modbusMasterAddress, regs);
                    if (cmdResult != null && cmdResult.Success)
                    {
                        // Sized to the main block length. Registers not set below are written as
                        // 0, such as register 7, and registers 8 and 9 when no DNS address is
                        // given.
                        regs = new ushort[m_Length];
                        convertReg = DirisValueCommonUtilityFunctions.GetTwoWordsFromIPAddresString(ethernetConfig.IPAddress);
                        regs[0] = convertReg[0];
                        regs[1] = convertReg[1];
                        convertReg = DirisValueCommonUtilityFunctions.GetTwoWordsFromIPAddresString(ethernetConfig.SubnetMask);
                        regs[2] = convertReg[0];
                        regs[3] = convertReg[1];
                        convertReg = DirisValueCommonUtilityFunctions.GetTwoWordsFromIPAddresString(ethernetConfig.GateWay);
                        regs[4] = convertReg[0];
                        regs[5] = convertReg[1];
                        regs[6] = GetSuitableDHCPValueforEnum(ethernetConfig.DHCP);

                        // The default hook fills registers 8 and 9 from the DNS address.
                        AssignDerivedFieldsRegs(value, ref regs);

                        cmdResult = protocolModBus.Write(s_dev_name, modbusService, m_Address, regs);
                        if (cmdResult != null && cmdResult.Success)
                        {
                            // One register at the slave block address, read back as the low byte
                            // of values[0].
                            regs = new ushort[1];
                            regs[0] = ethernetConfig.SlaveID;
                            cmdResult = protocolModBus.Write(s_dev_name, modbusService, m_modbusSlaveAddress, regs);
                            if (cmdResult != null && cmdResult.Success)
                            {
                                // A failed save returns -2, like the earlier steps.
                                cmdResult = SaveRegister(s_dev_name, modbusService, value, protocol);
                                // The service value becomes the written content before the save
                                // result is checked, so it holds the new settings even when -2 is
                                // returned.
                                m_serviceValue = ethernetConfig;
                                if (cmdResult != null && cmdResult.Success)
                                {
                                    cmdResult = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
                                }
                                else
                                {
                                    cmdResult = new CmdResult(s_dev_name, modbusService.ServiceName, -2);
                                }
                            }
                            else
                            {
                                cmdResult = new CmdResult(s_dev_name, modbusService.ServiceName, -2);
                            }
                        }
                        else
                        {
                            cmdResult = new CmdResult(s_dev_name, modbusService.ServiceName, -2);
                        }
                    }
                    else
                    {
                        cmdResult = new CmdResult(s_dev_name, modbusService.ServiceName, -2);
                    }
                }
                else
                {
                    cmdResult = new CmdResult(s_dev_name, modbusService.ServiceName, -2);
                }
            }
            else
            {
                cmdResult = new CmdResult(s_dev_name, modbusService.ServiceName, -2);
            }

            return cmdResult;
        }

        /// <summary>
        /// Writes the DNS address as two words into registers 8 and 9 only when it is non-empty. A
        /// null or empty string leaves them as they were, which is 0 in the array built by
        /// WriteServiceForced. The array is filled in place.
        /// </summary>
        protected virtual void AssignDerivedFieldsRegs(CValue value, ref ushort[] regs)
        {
            CSectionContentEthernetD70 content = value as CSectionContentEthernetD70;
            if (!string.IsNullOrEmpty(content.DNSIPAddress))
            {
                ushort[] convertReg = DirisValueCommonUtilityFunctions.GetTwoWordsFromIPAddresString(content.DNSIPAddress);
                regs[8] = convertReg[0];
                regs[9] = convertReg[1];
            }
        }

        /// <summary>
        /// Manual gives 0 and Automatic gives 1. Any other enum value falls through to 0.
        /// </summary>
        private ushort GetSuitableDHCPValueforEnum(DHCP dhcp)
        {
            ushort retVal = 0;
            switch (dhcp)
            {
                case DHCP.Manual:
                    retVal = 0;
                    break;
                case DHCP.Automatic:
                    retVal = 1;
                    break;
            }
            return retVal;
        }

        /// <summary>
        /// Overridable encoding of the baud rate for the serial block; it delegates to the shared
        /// helper.
        /// </summary>
        protected virtual ushort GetSuitableBaudRateValueforEnum(BaudRate baudRate)
        {
            return CommonConfigEnum.GetSuitableBaudRateValueforEnum(baudRate);
        }
    }
}
