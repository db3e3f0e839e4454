/*
 * Reads and writes a device's Ethernet and Modbus settings over Modbus, keeping them in a
 * CSectionContentEthernetG50 object. The constructor takes two extra register ranges from XML
 * attributes: a master settings block and a block holding the slave ID. The inherited
 * m_Address/m_Length block carries the IP address, subnet mask, gateway and DHCP flag. A read
 * fetches that main block first and reads the master and slave blocks only after it succeeds. A
 * write runs unlock, master block, main block, slave ID and save in that order, stopping at the
 * first failed step, and subclasses add fields through the virtual hooks.
 */
#region using
using System.Net;
using System.Xml.Linq;
using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using Ixvetia.Framework.Extension;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
#endregion

namespace Rennetix.DirisDevice
{
    public class DirisValueEthernetConfigurationG50 : DirisValueDirisMeterG50Configuration
    {
        /// <summary>
        /// Names of the XML attributes that give the start register and word count of the master
        /// settings block and of the slave ID block.
        /// </summary>
        protected const string XML_ATTR_MODBUS_MASTER_ADDRESS = "AddressModbusMaster";
        protected const string XML_ATTR_MODBUS_MASTER_LENGTH = "LengthModbusMaster";
        protected const string XML_ATTR_MODBUS_SLAVE_ADDRESS = "AddressModbusSlave";
        protected const string XML_ATTR_MODBUS_SLAVE_LENGTH = "LengthModbusSlave";

        /// <summary>
        /// Start register and word count of the master settings block; zero when the attribute is
        /// missing or does not parse as a ushort.
        /// </summary>
        protected ushort m_modbusMasterAddress;
        protected ushort m_modbusMasterLength;

        /// <summary>
        /// Start register and word count of the block whose first word holds the slave ID; zero
        /// under the same conditions as the master fields.
        /// </summary>
        protected ushort m_modbusSlaveAddress;
        protected ushort m_modbusSlaveLength;

    #region Constructor
    /// <summary>
    /// Builds the inherited part from the same XML node, then fills the four register fields; a
    /// null node leaves all four at zero.
    /// </summary>
    public DirisValueEthernetConfigurationG50(XElement xml_node_param)
      : base(xml_node_param)
    {
      // Both values are created fresh, so each instance starts with an empty section content that
      // ReadServiceForced fills.
      m_protoValue = new ModBusValueList();
      m_serviceValue = new CSectionContentEthernetG50();
      if(xml_node_param != null)
      {
        XAttribute attrib;

        attrib = xml_node_param.Attribute(XML_ATTR_MODBUS_MASTER_ADDRESS);
        if(attrib == null)
        {
          // attribute doesn't exist, do we care? Caller will fail because of missing field
        }
        else
        {
          // TryParse writes zero on failure, so for any of the four attributes a text such as "-1"
          // or "70000" leaves the field at zero.
          if(!UInt16.TryParse(attrib.Value, out m_modbusMasterAddress))
          {
            // the Length attribute is weird, do we care? Caller will fail because of missing field
          }
        }
        attrib = xml_node_param.Attribute(XML_ATTR_MODBUS_MASTER_LENGTH);
        if(attrib == null)
        {
          // attribute doesn't exist, do we care? Caller will fail because of missing field
        }
        else
        {
          if(!UInt16.TryParse(attrib.Value, out m_modbusMasterLength))
          {
            // the Length attribute is weird, do we care? Caller will fail because of missing field
          }
        }
        attrib = xml_node_param.Attribute(XML_ATTR_MODBUS_SLAVE_ADDRESS);
        if(attrib == null)
        {
          // attribute doesn't exist, do we care? Caller will fail because of missing field
        }
        else
        {
          if(!UInt16.TryParse(attrib.Value, out m_modbusSlaveAddress))
          {
            // the Length attribute is weird, do we care? Caller will fail because of missing field
          }
        }
        attrib = xml_node_param.Attribute(XML_ATTR_MODBUS_SLAVE_LENGTH);
        if(attrib == null)
        {
          // attribute doesn't exist, do we care? Caller will fail because of missing field
        }
        else
        {
          if(!UInt16.TryParse(attrib.Value, out m_modbusSlaveLength))
          {
            // the Length attribute is weird, do we care? Caller will fail because of missing field
          }
        }
      }
    }
    #endregion

    #region Protected Operations
    /// <summary>
    /// Does nothing; the section content is filled directly in ReadServiceForced.
    /// </summary>
    protected override void UpdateServiceValue(object cacheParam = null)
        {
        }
        #endregion

        #region ICfg implementation
        #region Read Data

        /// <summary>
        /// Only the main block read decides the result: if the master or slave read returns null,
        /// those fields keep their earlier values and the result is still OK. The main block must
        /// return at least seven words, because words 0 to 6 are decoded.
        /// </summary>
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
    {
            ICmdResult result = null;
            ushort[] regs;

            ProtocolModBus.ProtocolModBus protocolModBus = Protocol as ProtocolModBus.ProtocolModBus;
            CSectionContentEthernetG50 sectionContent = m_serviceValue as CSectionContentEthernetG50;

            regs = protocolModBus.ReadOperation(this.m_Address, this.m_Length);
            if (regs != null)
            {
                //Assign values here
                //IP address
                sectionContent.IPAddress = (regs[0] >> 8) + "." +
                                     (byte)regs[0] + "." +
                                     (regs[1] >> 8) + "." + (byte)regs[1];

                //subnet Mask
                sectionContent.SubnetMask = (regs[2] >> 8) + "." +
                                    (byte)regs[2] + "." +
                                    (regs[3] >> 8) + "." + (byte)regs[3];

                //Gateway
                sectionContent.GateWay = (regs[4] >> 8) + "." + (byte)regs[4] + "." + (regs[5] >> 8) + "." + (byte)regs[5];

                //DHCP
                sectionContent.DHCP = GetDHCP(regs[6]);

                // Subclasses decode extra words of the same regs array here, after the base fields
                // are set and before the master block is read.
                AssignDerivedFields(regs);

                //label - ExecutionOfNewSettings
                regs = protocolModBus.ReadOperation(this.m_modbusMasterAddress, this.m_modbusMasterLength);
                // Words 0 to 5 of the master block map in turn to baud rate, stop bit, parity,
                // timeout, retry and TurnAboutDelay.
                if (regs != null)
                {
                    // The available list is rebuilt on every successful master read, so it always
                    // comes from the current class's AssignAvailableBaudRate.
                    sectionContent.AvailableBaudRate = AssignAvailableBaudRate();
                    sectionContent.CommunicationBaudRate = GetBaudRate(regs[0]);
                    sectionContent.CommunicationStopBit = CommonConfigEnum.GetNMStopBit(regs[1]);
                    sectionContent.CommunicationParity = CommonConfigEnum.GetParity(regs[2]);
                    sectionContent.Timeout = regs[3];
                    sectionContent.Retry = regs[4];
                    sectionContent.TurnAboutDelay = regs[5];
                }

                // To read Slave ID
                regs = protocolModBus.ReadOperation(this.m_modbusSlaveAddress, this.m_modbusSlaveLength);
                if (regs != null)
                {
                    // Only the low byte is kept, so a word of 0x0105 gives slave ID 5.
                    sectionContent.SlaveID = (byte)regs[0];
                }

                result = new CmdResultOK(s_dev_name, Cfg.ServiceName, this.ServiceValue);
            }
            else
            {
                // Reached only when the main block read returns null; the master and slave blocks
                // are then not read at all.
                result = new CmdResult(s_dev_name, Cfg.ServiceName, CmdResult.ECmdResult.CMD_PROTOCOL_READING_ERROR,
                    string.Format("Unable to read the data"));
            }

            return result;
        }

        /// <summary>
        /// Empty hook for subclasses that map words beyond index 6 of the main block.
        /// </summary>
        protected virtual void AssignDerivedFields(ushort[] regs)
        {
            
        }

        /// <summary>
        /// Lists eight rates from 1200 to 115200 in ascending order; each string ID is the prefix
        /// plus the enum member name, for example "BaudRate_b_9600".
        /// </summary>
        protected virtual List<EnumValue> AssignAvailableBaudRate()
        {
            List<EnumValue> availableBaudRate = new List<EnumValue>();

            availableBaudRate.Add(new EnumValue()
            {
                Value = (int)BaudRate.b_1200,
                EnumStringId = BaudRateStr + (BaudRate.b_1200).ToString()
            });

            availableBaudRate.Add(new EnumValue()
            {
                Value = (int)BaudRate.b_2400,
                EnumStringId = BaudRateStr + (BaudRate.b_2400).ToString()
            });

            availableBaudRate.Add(new EnumValue()
            {
                Value = (int)BaudRate.b_4800,
                EnumStringId = BaudRateStr + (BaudRate.b_4800).ToString()
            });

            availableBaudRate.Add(new EnumValue()
            {
                Value = (int)BaudRate.b_9600,
                EnumStringId = BaudRateStr + (BaudRate.b_9600).ToString()
            });

            availableBaudRate.Add(new EnumValue()
            {
                Value = (int)BaudRate.b_19200,
                EnumStringId = BaudRateStr + (BaudRate.b_19200).ToString()
            });

            availableBaudRate.Add(new EnumValue()
            {
                Value = (int)BaudRate.b_38400,
                EnumStringId = BaudRateStr + (BaudRate.b_38400).ToString()
            });

            availableBaudRate.Add(new EnumValue()
            {
                Value = (int)BaudRate.b_57600,
                EnumStringId = BaudRateStr + (BaudRate.b_57600).ToString()
            });

            availableBaudRate.Add(new EnumValue()
            {
                Value = (int)BaudRate.b_115200,
                EnumStringId = BaudRateStr + (BaudRate.b_115200).ToString()
            });

            return availableBaudRate;
        }

        protected const string BaudRateStr = "BaudRate_";

        /// <summary>
        /// Only a register value of 1 counts as active; 0 and any other value map to Inactive.
        /// </summary>
        private DHCP GetDHCP(ushort val)
        {
            return val == 1 ? DHCP.Active : DHCP.Inactive;
        }

        /// <summary>
        /// Virtual so a subclass can decode the baud-rate word differently; here it defers to
        /// CommonConfigEnum.
        /// </summary>
        protected virtual BaudRate GetBaudRate(ushort regVal)
        {
            return CommonConfigEnum.GetBaudRate(regVal);
        }
        #endregion

        #region Write Data
        /// <summary>
        /// Each step runs only when the one before succeeded. Any failure, including a value that
        /// is not a CSectionContentEthernetG50, returns CMD_PROTOCOL_ERROR, and writes made before
        /// the failing step are not rolled back.
        /// </summary>
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult result = null;
            ushort[] regs;

            ProtocolModBus.ProtocolModBus protocolModBus = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg serviceModbusCfg = service as ServiceModBusCfg;
            CSectionContentEthernetG50 sectionContent = value as CSectionContentEthernetG50;

            if (sectionContent != null)
            {
                result = UnlockRegister(s_dev_name, service, value, protocol);
                if (result != null && result.Success)
                {
                    // Six words, in the same order the read decodes them from the master block.
                    regs = new ushort[6];

                    //label - ExecutionOfNewSettings
                    regs[0] = GetSuitableBaudRateValueforEnum(sectionContent.CommunicationBaudRate);
                    regs[1] = CommonConfigEnum.GetSuitableStopBitValueforEnum(sectionContent.CommunicationStopBit);
                    regs[2] = CommonConfigEnum.GetSuitableParityValueforEnum(sectionContent.CommunicationParity);
                    regs[3] = (ushort)sectionContent.Timeout;
                    regs[4] = (ushort)sectionContent.Retry;
                    regs[5] = (ushort)sectionContent.TurnAboutDelay;

                    result = protocolModBus.Write(s_dev_name, serviceModbusCfg, m_modbusMasterAddress, regs);
                    if (result != null && result.Success)
                    {
                        // Sized to the full main block so one write covers it; words past index 6
                        // stay zero unless AssignDerivedFieldsRegs sets them, and m_Length must be
                        // at least 7.
                        regs = new ushort[this.m_Length];

                        //IP address
                        var address = DirisValueCommonUtilityFunctions.GetTwoWordsFromIPAddresString(sectionContent.IPAddress);
                        regs[0] = address[0];
                        regs[1] = address[1];

                        //sub net mask
                        address = DirisValueCommonUtilityFunctions.GetTwoWordsFromIPAddresString(sectionContent.SubnetMask);
                        regs[2] = address[0];
                        regs[3] = address[1];

                        //Gateway
                        address = DirisValueCommonUtilityFunctions.GetTwoWordsFromIPAddresString(sectionContent.GateWay);
                        regs[4] = address[0];
                        regs[5] = address[1];

                        //DHCP
                        regs[6] = GetSuitableDHCPValueforEnum(sectionContent.DHCP);

                        // Passed by ref so a subclass may fill further words, or replace the
                        // array, before the main block is written.
                        AssignDerivedFieldsRegs(value, ref regs);
                        result = protocolModBus.Write(s_dev_name, serviceModbusCfg, this.m_Address, regs);
                        if (result != null && result.Success)
                        {                                                        
                            //Write Slave ID
                            regs = new ushort[1];
                            // The whole SlaveID goes out as one word; the read keeps only its low
                            // byte.
                            regs[0] = sectionContent.SlaveID;
                            result = protocolModBus.Write(s_dev_name, serviceModbusCfg, this.m_modbusSlaveAddress, regs);
                            if (result != null && result.Success)
                            {
                                result = SaveRegister(s_dev_name, serviceModbusCfg, value, protocol);
                                if (result != null && result.Success)
                                {
                                    // On success the written object becomes the cached service
                                    // value returned in the result.
                                    m_serviceValue = sectionContent;
                                    result = new CmdResultOK(s_dev_name, Cfg.ServiceName, this.ServiceValue);
                                }
                                else
                                {
                                    result = new CmdResult(s_dev_name, serviceModbusCfg.ServiceName, CmdResult.ECmdResult.CMD_PROTOCOL_ERROR);
                                }
                            }
                            else
                            {
                                result = new CmdResult(s_dev_name, serviceModbusCfg.ServiceName, CmdResult.ECmdResult.CMD_PROTOCOL_ERROR);
                            }
                        }
                        else
                        {
                            result = new CmdResult(s_dev_name, serviceModbusCfg.ServiceName, CmdResult.ECmdResult.CMD_PROTOCOL_ERROR);
                        }
                    }
                    else
                    {
                        result = new CmdResult(s_dev_name, serviceModbusCfg.ServiceName, CmdResult.ECmdResult.CMD_PROTOCOL_ERROR);
                    }
                }
                else
                {
                    result = new CmdResult(s_dev_name, serviceModbusCfg.ServiceName, CmdResult.ECmdResult.CMD_PROTOCOL_ERROR);
                }
            }
            else
            {
                result = new CmdResult(s_dev_name, serviceModbusCfg.ServiceName, CmdResult.ECmdResult.CMD_PROTOCOL_ERROR);
            }

            return result;
        }

        protected virtual void AssignDerivedFieldsRegs(CValue value, ref ushort[] regs)
        {
            
        }

        /// <summary>
        /// Inverse of GetDHCP: Active gives 1, Inactive gives 0, and any other enum value falls
        /// through to 0.
        /// </summary>
        private ushort GetSuitableDHCPValueforEnum(DHCP dhcp)
        {
            ushort value = 0;
            switch (dhcp)
            {
                case DHCP.Active:
                    value = (ushort)1;
                    break;
                case DHCP.Inactive:
                    value = (ushort)0;
                    break;
            }

            return value;
        }

        /// <summary>
        /// Counterpart of GetBaudRate; a subclass that changes one encoding and keeps the two
        /// inverse to each other lets a value that was read be written back unchanged.
        /// </summary>
        protected virtual ushort GetSuitableBaudRateValueforEnum(BaudRate baudRate)
        {
            return CommonConfigEnum.GetSuitableBaudRateValueforEnum(baudRate);
        }
        #endregion
        #endregion
    }
}
