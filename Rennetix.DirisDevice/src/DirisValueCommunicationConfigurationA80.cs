/*
 * Reads the A80 communication settings from a ModBus device in one register block and maps the raw
 * registers onto a communication section value. The constructor sets up an empty ModBus value list
 * and the section object. ReadServiceForced fetches m_Length registers starting at m_Address and
 * formats the network addresses as dotted quads. It converts the DHCP, baud rate, parity and stop
 * bit codes through the small private lookups below. UpdateServiceValue does nothing, so the
 * section value changes only through a forced read.
 */
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;
using System.Xml.Linq;
using Ixvetia.Framework.Extension;
using Rennetix.Protocol;
using System.IO.Ports;

namespace Rennetix.DirisDevice
{
    public class DirisValueCommunicationConfigurationA80 : DirisValueA80Configuration
    {
        public DirisValueCommunicationConfigurationA80(XElement xml_node_param)
            : base(xml_node_param)
        {
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CSectionContentCommunicationA80();
        }

        #region CValue

        protected override void UpdateServiceValue(object cacheParam = null)
        {
            // No use
        }

        #endregion

        #region Read

        public override ICmdResult ReadServiceForced(string s_dev_name, Object param)
        {
            ICmdResult result = null;

            ProtocolModBus.ProtocolModBus protocolModBus = Protocol as ProtocolModBus.ProtocolModBus;
            CSectionContentCommunicationA80 serviceValue = m_serviceValue as CSectionContentCommunicationA80;

            // The block must hold at least 20 registers, because indices up to 19 are read. A null
            // result skips the mapping and returns a DIRIS_E_DATAREAD error instead.
            ushort[] data = protocolModBus.ReadOperation(m_Address, m_Length);

            if (data != null)
            {
                serviceValue.IPAddress = data[0] + "." + data[1] + "." + data[2] + "." + data[3];
                serviceValue.GateWay = data[4] + "." + data[5] + "." + data[6] + "." + data[7];
                serviceValue.SubnetMask = data[8] + "." + data[9] + "." + data[10] + "." + data[11];
                // Registers 13, 14 and 18 are not used.
                serviceValue.DHCP = getDHCP(data[12]);
                serviceValue.BaudRate = getBaudRate(data[15]);
                serviceValue.Parity = getParity(data[16]);
                serviceValue.StopBit = getStopBit(data[17]);
                // The cast keeps only the low byte of register 19.
                serviceValue.DeviceAddress = (byte)data[19];
                result = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
            }
            else
            {
                result = new CmdResult(s_dev_name, Cfg.ServiceName, (int)Error_Code.DIRIS_E_DATAREAD, string.Format("Unable to read the data"));
            }

            return result;
        }
        
         private DHCP getDHCP(ushort val)
        {
            // Only 1 means enabled; any other value, including 0, gives UnChecked.
            if (val == 1) return DHCP.Checked;
            return DHCP.UnChecked;
        }

        /// <summary>
        /// Code 1 gives one stop bit and code 2 gives two; any other code gives StopBits.None.
        /// </summary>
        private StopBits getStopBit(ushort val)
        {
            StopBits StopbitRes = StopBits.None;
            switch (val)
            {
                case 1: // ONE stop bit
                    StopbitRes = StopBits.One;
                    break;
                case 2: // TWO stop bits
                    StopbitRes = StopBits.Two;
                    break;
            }
            return StopbitRes;
        }

        private Parity getParity(ushort val)
        {
            // Any code outside 0 to 2 falls back to Parity.None, the same result as code 0.
            Parity Paritybits = Parity.None;
            switch (val)
            {
                case 0:
                    Paritybits = Parity.None;
                    break;
                case 1:
                    Paritybits = Parity.Even;
                    break;
                case 2:
                    Paritybits = Parity.Odd;
                    break;
            }
            return Paritybits;
        }

        /// <summary>
        /// Codes 0, 1 and 2 map to 2400, 4800 and 9600 bps; any other code returns 0.
        /// </summary>
        private int getBaudRate(ushort val)
        {
            int BaudRateres = 0;
            switch (val)
            {
                case 0://2400 bps
                    BaudRateres = 2400;
                    break;
                case 1://4800 bps
                    BaudRateres = 4800;
                    break;
                case 2://9600 bps
                    BaudRateres = 9600;
                    break;
            }
            return BaudRateres;
        }

        #endregion

    }
}
