/*
 * Decodes the meter's communication settings from one block of Modbus registers into the shared
 * section object. Registers 0-11 hold the IP address, gateway and subnet mask, one octet per
 * register. Registers 12, 15, 16, 17 and 19 are mapped through small private lookup helpers to
 * DHCP, baud rate, parity, stop bits and the device address. A failed read returns a communication
 * error and leaves the section unchanged.
 */
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;
using System.IO.Ports;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    public class DirisValueCommunicationConfigurationA60 : DirisValueDirisMeterA60Configuration
    {
        public DirisValueCommunicationConfigurationA60(XElement xml_node_param) : base(xml_node_param)
        {
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CSectionContentCommunicationA60();
        }

        protected override void UpdateServiceValue(Object cacheParam = null)
        {
        }

        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult result = null;
            ushort[] readValues;

            ProtocolModBus.ProtocolModBus modbus_prot
                = Protocol as ProtocolModBus.ProtocolModBus;

            CSectionContentCommunicationA60 communicationConfig
                        = m_serviceValue as CSectionContentCommunicationA60;

            // One read; every field below is taken by a fixed index into this block.
            readValues = modbus_prot.ReadOperation(
                this.m_Address, this.m_Length, null);

            if (readValues != null)
            {
                communicationConfig.IPAddress = ((readValues)[0]).ToString() + "." +
                                                ((readValues)[1]).ToString() + "." +
                                                ((readValues)[2]).ToString() + "." +
                                                ((readValues)[3]).ToString();

                communicationConfig.GateWay = ((readValues)[4]).ToString() + "." +
                                              ((readValues)[5]).ToString() + "." +
                                              ((readValues)[6]).ToString() + "." +
                                              ((readValues)[7]).ToString();

                communicationConfig.SubnetMask = ((readValues)[8]).ToString() + "." +
                                                 ((readValues)[9]).ToString() + "." +
                                                 ((readValues)[10]).ToString() + "." +
                                                 ((readValues)[11]).ToString();

                communicationConfig.DHCP = getDHCP((readValues)[12]);
                communicationConfig.BaudRate = getBaudRate((readValues)[15]);
                communicationConfig.Parity = getParity((readValues)[16]);
                communicationConfig.StopBit = getStopBit((readValues)[17]);
                // The cast keeps only the low 8 bits, so a register of 0x0105 gives address 5.
                communicationConfig.DeviceAddress = (byte)(readValues)[19];

                result = new CmdResultOK(
                           s_dev_name,
                           this.Cfg.ServiceName,
                           this.ServiceValue
                       );
            }
            else
            {
                result = new CmdResult(
                     s_dev_name,
                     this.Cfg.ServiceName,
                     (int)ErrorCodes.CommunicationError,
                     String.Format("Unable to read the data")
                 );
            }
            return result;
        }

        /// <summary>
        /// Only 1 means enabled; 0 and every other value map to Disabled.
        /// </summary>
        private DHCP getDHCP(ushort val)
        {
            switch (val)
            {
                case 1:
                    return DHCP.Enabled;
                default:
                    return DHCP.Disabled;
            }
        }

        /// <summary>
        /// 1 maps to One and 2 to Two. Any other code gives StopBits.None.
        /// </summary>
        private StopBits getStopBit(ushort val)
        {
            StopBits stopbit = StopBits.None;
            switch (val)
            {
                case 1:
                    stopbit = StopBits.One;
                    break;
                case 2:
                    stopbit = StopBits.Two;
                    break;
            }
            return stopbit;
        }

        /// <summary>
        /// 0 maps to None, 1 to Even and 2 to Odd. Unknown codes also fall back to None.
        /// </summary>
        private Parity getParity(ushort val)
        {
            Parity parity = Parity.None;
            switch (val)
            {
                case 0:
                    parity = Parity.None;
                    break;
                case 1:
                    parity = Parity.Even;
                    break;
                case 2:
                    parity = Parity.Odd;
                    break;
            }
            return parity;
        }

        /// <summary>
        /// Maps codes 0-2 to 2400, 4800 and 9600. Any other code gives 0.
        /// </summary>
        private int getBaudRate(ushort val)
        {
            int baudrate = 0;
            switch (val)
            {
                case 0:
                    baudrate = 2400;
                    break;
                case 1:
                    baudrate = 4800;
                    break;
                case 2:
                    baudrate = 9600;
                    break;
            }
            return baudrate;
        }
    }
}
