/*
 * Reads the device's communication settings as one block of Modbus registers and decodes them into
 * a CSectionContentCommunicationA40v2 held as the service value. ReadServiceForced reads at the
 * configured address and length. It builds dotted addresses from single registers and passes the
 * code registers through the small lookup methods below, which turn device codes into DHCP, baud
 * rate, parity and stop-bit values.
 */
using log4net;
using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;
using System.IO.Ports;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    public class DirisValueCommunicationConfigurationA40v2 : DirisValueDirisMeterA40v2Configuration
    {
        public DirisValueCommunicationConfigurationA40v2(XElement xml_node_param) : base(xml_node_param)
        {
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CSectionContentCommunicationA40v2();
        }
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            base.UpdateServiceValue();
        }

        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult result = null;
            ushort[] regs;
            ProtocolModBus.ProtocolModBus modBusProtocol = Protocol as ProtocolModBus.ProtocolModBus;
            CSectionContentCommunicationA40v2 serviceValue = m_serviceValue as CSectionContentCommunicationA40v2;
            // Indexes up to 19 are read below, so the configured length must cover at least 20
            // registers; a null return is reported as a timeout.
            regs = modBusProtocol.ReadOperation(m_Address, m_Length);
            if (regs != null)
            {
                serviceValue.IPAddress = regs[0] + "." + regs[1] + "." + regs[2] + "." + regs[3];
                serviceValue.GateWay = regs[4] + "." + regs[5] + "." + regs[6] + "." + regs[7];
                serviceValue.SubnetMask = regs[8] + "." + regs[9] + "." + regs[10] + "." + regs[11];
                serviceValue.DHCP = getDHCP(regs[12]);
                serviceValue.BaudRate = getBaudRate(regs[15]);
                serviceValue.Parity = getParity(regs[16]);
                serviceValue.StopBit = getStopBit(regs[17]);
                // The cast keeps only the low 8 bits of the register.
                serviceValue.DeviceAddress = (byte)regs[19];

                result = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
            }
            else
            {
                result = new CmdResult(s_dev_name, Cfg.ServiceName, CmdVal.CMD_ERROR_TIMEOUT, String.Format("Unable to read the data"));
            }

            return result;
        }
        /// <summary>
        /// Only code 1 means enabled; every other value reads as unchecked.
        /// </summary>
        DHCP getDHCP(ushort val)
        {
            if (val == 1)   //when 1 DHCP Enabled
                return DHCP.Checked;
            else
                return DHCP.Unchecked;
        }
        /// <summary>
        /// Codes 1 and 2 map to one and two stop bits; any other code, including 0, yields
        /// StopBits.None.
        /// </summary>
        StopBits getStopBit(ushort val)
        {
            StopBits ret = StopBits.None;
            switch (val)
            {
                case 1:
                    ret = StopBits.One;
                    break;
                case 2:
                    ret = StopBits.Two;
                    break;
            }
            return ret;
        }
        /// <summary>
        /// Codes 0, 1 and 2 map to none, even and odd; unknown codes also fall back to Parity.None.
        /// </summary>
        Parity getParity(ushort val)
        {
            Parity ret = Parity.None;
            switch (val)
            {
                case 0:
                    ret = Parity.None;
                    break;
                case 1:
                    ret = Parity.Even;
                    break;
                case 2:
                    ret = Parity.Odd;
                    break;
            }
            return ret;
        }
        /// <summary>
        /// Codes 0 to 2 give 2400, 4800 and 9600 baud; any other code returns 0.
        /// </summary>
        int getBaudRate(ushort val)
        {
            int ret = 0;
            switch (val)
            {
                case 0:
                    ret = 2400;
                    break;
                case 1:
                    ret = 4800;
                    break;
                case 2:
                    ret = 9600;
                    break;

            }
            return ret;
        }

    }
}
