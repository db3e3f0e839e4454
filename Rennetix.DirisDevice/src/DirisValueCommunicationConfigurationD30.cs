/*
 * Reads and writes a device's serial communication settings. Baud rate, stop bit, parity, timeout,
 * retry count and turnaround delay sit in one six-register block at m_Address, and the slave
 * address sits in a separate block whose location comes from XML attributes. Raw register values
 * are converted to and from enums through CommonConfigEnum, and the baud-rate conversion sits
 * behind virtual methods. A write unlocks the registers, writes the block, writes the slave
 * address when IsSlaveAddressRequired allows, then saves. Each step runs only after the previous
 * one succeeded, and any failure is reported as code -2.
 */
using System;
using System.Xml.Linq;
using Rennetix.Device;
using Rennetix.ProtocolModBus;
using Rennetix.Protocol;
using Rennetix.Services;
using System.Collections.Generic;

namespace Rennetix.DirisDevice
{
    public class DirisValueCommunicationConfigurationD30 : DirisValueDirisMeterB30Configuration
    {
        #region Constructors
        /// <summary>
        /// Reads the slave-address location from the AddressSlave and LengthSlave attributes. A
        /// missing attribute leaves the field at 0, and TryParse also sets it to 0 when the text is
        /// not a valid ushort, such as "-1" or "70000".
        /// </summary>
        public DirisValueCommunicationConfigurationD30(XElement xml_node_param) : base(xml_node_param)
        {
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CSectionContentCommunicationD30();
            if (xml_node_param != null)
            {
                var attr = xml_node_param.Attribute(XML_ATTR_SLAVE_ADDRESS);
                if (attr != null)
                {
                    ushort.TryParse(attr.Value, out m_SlaveAddress);
                }

                attr = xml_node_param.Attribute(XML_ATTR_SLAVE_LENGTH);
                if (attr != null)
                {
                    ushort.TryParse(attr.Value, out m_SlaveLength);
                }
            }
        }
        #endregion

        #region XML
        // Attribute name to define configuration type
        protected const string XML_ATTR_SLAVE_ADDRESS = "AddressSlave";
        protected const string XML_ATTR_SLAVE_LENGTH = "LengthSlave";

        // Attributes values
        protected ushort m_SlaveAddress;
        /// <summary>
        /// Together with m_SlaveAddress, this is the number of registers read at the slave-address
        /// location; only the first register read is used.
        /// </summary>
        protected ushort m_SlaveLength;
        #endregion

        protected override void UpdateServiceValue(object cacheParam = null)
        {
        }


        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult result = null;
            ushort[] read_values;

            var protocolModBus = Protocol as ProtocolModBus.ProtocolModBus;
            var sectionContentCommunicationD30 = m_serviceValue as CSectionContentCommunicationD30;

            // Offsets 0 to 5 of this block are baud rate, stop bit, parity, timeout, retry and
            // turnaround, so m_Length must cover at least six registers.
            read_values = protocolModBus.ReadOperation(m_Address, m_Length);
            if (read_values != null)
            {
                // Address 40002 : Baud rate
                sectionContentCommunicationD30.CommunicationBaudRate = GetBaudRate(read_values[0]);
                // The list of selectable baud rates is rebuilt on every successful read.
                sectionContentCommunicationD30.AvailableBaudRate = this.AssignAvailableBaudRate();

                // Address 40003 : Stop Bit
                sectionContentCommunicationD30.CommunicationStopBit = CommonConfigEnum.GetNMStopBit(read_values[1]);

                // Address 40004 : Parity
                sectionContentCommunicationD30.CommunicationParity = CommonConfigEnum.GetParity(read_values[2]);

                // Address 40005 : Timeout
                sectionContentCommunicationD30.Timeout = (int)read_values[3];

                // Address 40006 : Retry
                sectionContentCommunicationD30.Retry = (int)read_values[4];

                // Address 40007 : Turnaround
                sectionContentCommunicationD30.TurnAboutDelay = (int)read_values[5];

                // The slave address is a second read. If that read fails, the previous
                // CommunicationSlaveAddress stays and the result is still OK, since only the first
                // read decides success.
                if (IsSlaveAddressRequired())
                {
                    // Address 40001 : Slave address
                    read_values = protocolModBus.ReadOperation(m_SlaveAddress, m_SlaveLength);
                    if (read_values != null)
                    {
                        // The byte cast keeps the low 8 bits of the register.
                        sectionContentCommunicationD30.CommunicationSlaveAddress = (byte)read_values[0];
                    }
                }

                

                result = new CmdResultOK(s_dev_name, Cfg.ServiceName, this.ServiceValue);
            }
            else
            {
                result = new CmdResult(s_dev_name, Cfg.ServiceName, -4, string.Format("Unable to read the data"));
            }
            return result;
        }

        /// <summary>
        /// Decodes the baud-rate register with the Dxx mapping. It is virtual so that a subclass
        /// can decode a different encoding while reusing the rest of the read.
        /// </summary>
        virtual protected BaudRate GetBaudRate(ushort regVal)
        {
            return CommonConfigEnum.GetBaudRateDxx(regVal);
        }

        /// <summary>
        /// Encodes the baud rate for WriteServiceForced. A value that is read and then written back
        /// keeps its register value only while this and GetBaudRate use matching mappings.
        /// </summary>
        virtual protected ushort SetBaudRate(BaudRate baudrate)
        {
            return CommonConfigEnum.GetSuitableBaudRateValueforEnumDxx(baudrate);
        }

        private const string BaudRateStr = "BaudRate_";
        /// <summary>
        /// Builds the five baud rates offered for selection, from 9600 to 115200 bps. Value is the
        /// enum's integer, and EnumStringId is the prefix plus the enum name, for example
        /// "BaudRate_BR9600bps".
        /// </summary>
        private List<EnumValue> AssignAvailableBaudRate()
        {
            List<EnumValue> result = new List<EnumValue>();
            result.Add(new EnumValue() { Value = (int)BaudRate.BR9600bps, EnumStringId = BaudRateStr + BaudRate.BR9600bps.ToString() });
            result.Add(new EnumValue() { Value = (int)BaudRate.BR19200bps, EnumStringId = BaudRateStr + BaudRate.BR19200bps.ToString() });
            result.Add(new EnumValue() { Value = (int)BaudRate.BR38400bps, EnumStringId = BaudRateStr + BaudRate.BR38400bps.ToString() });
            result.Add(new EnumValue() { Value = (int)BaudRate.BR57600bps, EnumStringId = BaudRateStr + BaudRate.BR57600bps.ToString() });
            result.Add(new EnumValue() { Value = (int)BaudRate.BR115200bps, EnumStringId = BaudRateStr + BaudRate.BR115200bps.ToString() });

            return result;
        }
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult result = null;
            ushort[] write_value = null;

            ProtocolModBus.ProtocolModBus protocolModBus = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg modBusServiceConfig = service as ServiceModBusCfg;

            CSectionContentCommunicationD30 cSectionContentCommunicationD30 = value as CSectionContentCommunicationD30;

            if (cSectionContentCommunicationD30 != null)
            {
                // Unlocking comes first; if it fails, nothing is written and the result is -2.
                result = this.UnlockRegister(s_dev_name, service, value, protocol);
                if (result != null && result.Success)
                {
                    // The six slots follow the read layout, so slot n is written to the same
                    // register that offset n was read from.
                    write_value = new ushort[] { 0, 0, 0, 0, 0, 0 };

                    // Address 40002 : Baud rate
                    write_value[0] = this.SetBaudRate(cSectionContentCommunicationD30.CommunicationBaudRate);

                    // Address 40003 : Stop Bit
                    write_value[1] = CommonConfigEnum.GetSuitableStopBitValueforEnum(cSectionContentCommunicationD30.CommunicationStopBit);

                    // Address 40004 : Parity
                    write_value[2] = CommonConfigEnum.GetSuitableParityValueforEnum(cSectionContentCommunicationD30.CommunicationParity);

                    // Address 40005 : Timeout
                    write_value[3] = (ushort)cSectionContentCommunicationD30.Timeout;

                    // Address 40006 : Retry
                    write_value[4] = (ushort)cSectionContentCommunicationD30.Retry;

                    // Address 40007 : Turnaround
                    write_value[5] = (ushort)cSectionContentCommunicationD30.TurnAboutDelay;

                    // All six settings go out in one write at m_Address. Casting the int fields to
                    // ushort wraps large values, so a Timeout of 70000 is written as 4464.
                    result = protocolModBus.Write(s_dev_name, modBusServiceConfig, m_Address, write_value);

                    if (result != null && result.Success)
                    {
                        if (IsSlaveAddressRequired())
                        {
                            // Address 40001 : Slave address
                            write_value = new ushort[] { 0 };
                            write_value[0] = cSectionContentCommunicationD30.CommunicationSlaveAddress;
                            // The slave address is written as one register at m_SlaveAddress, and
                            // only after the main block write succeeded.
                            result = protocolModBus.Write(s_dev_name, modBusServiceConfig, m_SlaveAddress, write_value);
                        }

                        if (result != null && result.Success)
                        {
                            // A failed save is reported as -2.
                            result = this.SaveRegister(s_dev_name, modBusServiceConfig, value, protocol);
                            if (result == null || !result.Success)
                                return new CmdResult(s_dev_name, modBusServiceConfig.ServiceName, -2);

                            // After a successful save, the written object itself becomes the
                            // cached service value, so the OK result returns what was written
                            // rather than values from a fresh read.
                            m_serviceValue = cSectionContentCommunicationD30;

                            result = new CmdResultOK(s_dev_name, Cfg.ServiceName, this.ServiceValue);
                        }
                        else
                        {
                            // Reached when the slave-address write fails; a failed block write
                            // goes to the branch below.
                            result = new CmdResult(s_dev_name, modBusServiceConfig.ServiceName, -2);
                        }   
                    }
                    else
                    {
                        result = new CmdResult(s_dev_name, modBusServiceConfig.ServiceName, -2);
                    }
                }
                else
                {
                    result = new CmdResult(s_dev_name, modBusServiceConfig.ServiceName, -2);
                }
            }
            else
            {
                result = new CmdResult(s_dev_name, modBusServiceConfig.ServiceName, -2);
            }
            return result;
        }

        /// <summary>
        /// Returns true here, so the slave address is both read and written. A subclass that
        /// returns false limits both methods to the main block.
        /// </summary>
        virtual protected bool IsSlaveAddressRequired()
        {
            return true;
        }

    }
}
