/*
 * Reads and writes a device's auto-addressing range, two consecutive Modbus holding registers
 * holding the start and end address, as a CSectionContentAutoAddressingRange. ReadServiceForced
 * fills the section object that the constructor creates in place and returns it in a CmdResultOK.
 * WriteServiceForced runs unlock, then one two-register write at m_Address, then save, and each
 * step runs only if the one before it returned a successful result.
 */
using System;
using System.Xml.Linq;
using Rennetix.Device;
using Rennetix.ProtocolModBus;
using Rennetix.Protocol;
using Rennetix.Services;

namespace Rennetix.DirisDevice
{
    public class DirisValueAddressRange : DirisValueDirisMeterG50Configuration
    {
        #region Constructors
        /// <summary>
        /// The protocol value is a register list, and the service value starts as an empty range
        /// section that ReadServiceForced fills in place.
        /// </summary>
        public DirisValueAddressRange(XElement xml_node_param) : base(xml_node_param)
        {
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CSectionContentAutoAddressingRange();
        }
        #endregion

        /// <summary>
        /// Does nothing here, because values reach the section only through ReadServiceForced.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
        }

        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult result = null;
            var modBusServiceConfig = Cfg as ServiceModBusCfg;

            ProtocolModBus.ProtocolModBus protocolModBus = Protocol as ProtocolModBus.ProtocolModBus;
            CSectionContentAutoAddressingRange sectionContentAutoAddressingRange = m_serviceValue as CSectionContentAutoAddressingRange;

            // Reads m_Length registers from m_Address and uses only the first two. A null result
            // means the read failed and gives code -4.
            var read_values = protocolModBus.ReadOperation(m_Address, m_Length);
            // The byte casts below keep only the low 8 bits of each register, so a register value
            // of 0x0105 becomes 5.
            if (read_values != null)
            {
                // Address 40007 - Start Address Range
                sectionContentAutoAddressingRange.StartAddress = (byte)read_values[0];

                // Address 40008 - End Address Range
                sectionContentAutoAddressingRange.EndAddress = (byte)read_values[1];

                result = new CmdResultOK(s_dev_name, Cfg.ServiceName, this.ServiceValue);
            }
            else
            {
                result = new CmdResult(s_dev_name, Cfg.ServiceName, -4, string.Format("Unable to read the data"));
            }
            return result;
        }

        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult result = null;
            ushort[] write_values = null;

            ProtocolModBus.ProtocolModBus protocolModBus = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg modBusServiceConfig = service as ServiceModBusCfg;

            CSectionContentAutoAddressingRange cSectionContentAutoAddressing = value as CSectionContentAutoAddressingRange;
            if (cSectionContentAutoAddressing != null)
            {
                // Unlock must succeed before the registers are written. If it fails, its own
                // result is returned unchanged.
                result = this.UnlockRegister(s_dev_name, service, value, protocol);
                if (result != null && result.Success)
                {
                    write_values = new ushort[2];

                    // Address 40007 - Start Address Range
                    write_values[0] = cSectionContentAutoAddressing.StartAddress;

                    // Address 40008 - End Address Range
                    write_values[1] = cSectionContentAutoAddressing.EndAddress;

                    // Both registers go out in one write starting at m_Address. SaveRegister runs
                    // only after that write succeeds; otherwise the failed write result is
                    // returned.
                    result = protocolModBus.Write(s_dev_name, modBusServiceConfig, m_Address, write_values);
                    if (result != null && result.Success)
                    {
                        result = this.SaveRegister(s_dev_name, modBusServiceConfig, value, protocol);
                    }
                }
            }
            else
            {
                // A value that is not an address-range section is rejected with code -2, and
                // nothing is sent to the device.
                result = new CmdResult(s_dev_name, modBusServiceConfig.ServiceName, -2);
            }
            return result;
        }
    }
}
