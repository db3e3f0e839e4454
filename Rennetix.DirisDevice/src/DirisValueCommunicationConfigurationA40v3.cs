/*
 * Reads the communication register block over Modbus and decodes it into the section object
 * created once in the constructor, which a successful read returns inside an OK result. Address,
 * gateway and mask strings are built from one register per octet, and DHCP, baud rate, parity and
 * stop bits go through small code-to-value helpers. The section object is updated in place, so a
 * failed read returns a communication error and leaves the previously decoded values untouched.
 */
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Decodes the communication block: IPv4 address, gateway and mask as one register per octet,
    /// followed by DHCP and serial settings.
    /// </summary>
    public class DirisValueCommunicationConfigurationA40v3 : DirisValueDirisMeterA40v3Configuration
    {
        public DirisValueCommunicationConfigurationA40v3(System.Xml.Linq.XElement xml_node_param) : base(xml_node_param)
        {
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CSectionContentCommunicationA40v3();
        }

        protected override void UpdateServiceValue(Object cacheParam = null)
        {
            // The cache parameter is not passed on; the base update always receives null.
            base.UpdateServiceValue(null);
        }

        public override ICmdResult ReadServiceForced(string s_dev_name, Object param)
        {
            ICmdResult rslt = null;
            ushort[] arr_read;
            ProtocolModBus.ProtocolModBus mod_bus = this.Protocol as ProtocolModBus.ProtocolModBus;
            CSectionContentCommunicationA40v3 network_loc = this.m_serviceValue as CSectionContentCommunicationA40v3;

            arr_read = mod_bus.ReadOperation(m_Address, m_Length);

            if (arr_read != null)
            {
                network_loc.IPAddress = arr_read[0] + "." + arr_read[1] + "." + arr_read[2] + "." + arr_read[3];
                network_loc.GateWay = arr_read[4] + "." + arr_read[5] + "." + arr_read[6] + "." + arr_read[7];
                network_loc.SubnetMask = arr_read[8] + "." + arr_read[9] + "." + arr_read[10] + "." + arr_read[11];
                network_loc.DHCP = getDHCP(arr_read[12]);
                // Registers 13, 14 and 18 are not decoded. The block must be at least 20 words
                // long.
                network_loc.BaudRate = getBaudRate(arr_read[15]);
                network_loc.Parity = getParity(arr_read[16]);
                network_loc.StopBit = getStopBit(arr_read[17]);
                // The byte cast keeps only the low eight bits, so a register of 0x0105 gives
                // address 5.
                network_loc.DeviceAddress = (byte)arr_read[19];
                rslt = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
            }
            else
            {
                rslt = new CmdResult(s_dev_name, Cfg.ServiceName, CmdResult.RES_KO_COMMUNICATION_PROBLEM, string.Format("Unable to read the data"));
            }

            return rslt;
        }

        private DHCP getDHCP(ushort val)
        {
            // Any value other than 1 reads as disabled.
            return val == 1 ? DHCP.Enabled : DHCP.Disabled;
        }

        private System.IO.Ports.StopBits getStopBit(ushort val)
        {
            // Unknown codes fall back to StopBits.None, a value that SerialPort rejects if it is
            // applied directly.
            System.IO.Ports.StopBits stopBit = System.IO.Ports.StopBits.None;
            // Code 1 gives one stop bit and code 2 gives two. Zero and any other code keep the
            // fallback.
            switch (val)
            {
                case 1:
                    stopBit = System.IO.Ports.StopBits.One;
                    break;
                case 2:
                    stopBit = System.IO.Ports.StopBits.Two;
                    break;
            }
            return stopBit;
        }

        private System.IO.Ports.Parity getParity(ushort val)
        {
            // Codes other than 1 and 2 also give None, so an unknown code reads the same as code
            // 0.
            System.IO.Ports.Parity parity = System.IO.Ports.Parity.None;
            switch (val)
            {
                case 0:
                    parity = System.IO.Ports.Parity.None;
                    break;
                case 1:
                    parity = System.IO.Ports.Parity.Even;
                    break;
                case 2:
                    parity = System.IO.Ports.Parity.Odd;
                    break;
            }
            return parity;
        }

        private int getBaudRate(ushort val)
        {
            // Unknown codes yield 0 rather than an error, so callers must treat 0 as unknown.
            int baudRate = 0;
            switch (val)
            {
                // Only codes 0 to 2 map to a rate; for example, code 2 gives 9600.
                case 0:
                    baudRate = 2400;
                    break;
                case 1:
                    baudRate = 4800;
                    break;
                case 2:
                    baudRate = 9600;
                    break;
            }
            return baudRate;
        }
    }
}
