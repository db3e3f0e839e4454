/*
 * Reads and writes a meter's network configuration as a CSectionContentNetworkCountisE43. The
 * configuration is three consecutive registers holding network type, CT secondary and CT primary.
 * ReadServiceForced first reads a software version register to set IsNewFirmware, then hands over
 * to ReadForced, which fills the section and builds the result. ReadForced is public and virtual,
 * so a subclass can reuse it after its own preparation. Writing sets only the network type and the
 * CT primary, then saves.
 */
using System.Xml.Linq;
using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.Services;
using Rennetix.ProtocolModBus;

namespace Rennetix.DirisDevice
{
    public class DirisValueNetworkConfigurationCountisE43 : DirisValueCountisConfiguration
    {
        #region Constructors
        public DirisValueNetworkConfigurationCountisE43(XElement xml_node_param)
            : base(xml_node_param)
        {
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CSectionContentNetworkCountisE43();
        }
        #endregion

        /// <summary>
        /// A single register read before the network block; its value decides IsNewFirmware.
        /// </summary>
        protected const ushort SOFTWARE_VERSION_REGISTER_ADDRESS = 50007;

        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult result;
            ushort[] read_values;
            var protocolModBus = Protocol as ProtocolModBus.ProtocolModBus;

            var sectionContentCountisE43 = m_serviceValue as CSectionContentNetworkCountisE43;

            read_values = protocolModBus.ReadOperation(SOFTWARE_VERSION_REGISTER_ADDRESS, 1);
            if (read_values != null)
            {
                // Values from 256 to 299 count as old firmware: 255 or 300 give true, while 280
                // gives false. If this read fails, the flag keeps its previous value.
                sectionContentCountisE43.IsNewFirmware = read_values[0] < 256U || read_values[0] > 299U;
            }
            read_values = protocolModBus.ReadOperation(m_Address, m_Length);

            // ReadForced issues its own read of the network block and builds the result from it.
            result = this.ReadForced(s_dev_name, this.Cfg, protocolModBus, sectionContentCountisE43);
            return result;
        }

        public virtual ICmdResult ReadForced(string s_dev_name, ServiceCfg Cfg, ProtocolModBus.ProtocolModBus protocolModBus, CSectionContentNetworkCountisE43 sectioncontent)
        {
            // Register values are cast straight to the enums without a range check, so an unlisted
            // register value becomes an unnamed enum value rather than an error.
            ushort[] read_values = protocolModBus.ReadOperation(m_Address, m_Length);
            ICmdResult result;
            // A null read gives code -4 and leaves the section's fields as they were.
            if (read_values != null)
            {
                // Address 0x9032 : Network configuration
                sectioncontent.DeviceNetwork = (NetworkType)read_values[0];
                // Address 0x9033 : CT secondary current(A)
                sectioncontent.CTSecondary = (CTSecondary)read_values[1];
                // Address 0x9034 : Primary CT Rating;
                sectioncontent.CTPrimary = (CountisE43CTPrimary)read_values[2];

                result = new CmdResultOK(s_dev_name, Cfg.ServiceName, this.ServiceValue);
            }
            else
            {
                result = new CmdResult(s_dev_name, Cfg.ServiceName, -4, string.Format("Unable to read the data"));
            }
            return result;
        }

        protected override void UpdateServiceValue(object cacheParam = null)
        {
        }

        /// <summary>
        /// Writes the network type and the CT primary as two single-register writes and leaves the
        /// CT secondary at offset 1 untouched. Both writes must succeed before the settings are
        /// saved.
        /// </summary>
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult result = null;
            ushort[] write_value = null;

            ProtocolModBus.ProtocolModBus protocolModBus = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg modBusServiceConfig = service as ServiceModBusCfg;
            CSectionContentNetworkCountisE43 cSectionContentCountis = value as CSectionContentNetworkCountisE43;
            if (cSectionContentCountis != null)
            {
                // Address 0x9032 : Network configuration
                write_value = new ushort[] { 0 };
                write_value[0] = (ushort)(cSectionContentCountis.DeviceNetwork);
                // The network type is written as one register at m_Address, and the same one-slot
                // buffer is then reused for the CT primary.
                result = protocolModBus.Write(s_dev_name, modBusServiceConfig, m_Address, write_value);

                // Address 0x9034 : Primary CT Rating;
                write_value[0] = (ushort)cSectionContentCountis.CTPrimary;
                // The CT primary is only written once the network-type write has succeeded, so a
                // failed network-type write stops the save.
                if (result != null && result.Success)
                {
                    result = protocolModBus.Write(s_dev_name, modBusServiceConfig, (ushort)(m_Address+2), write_value);
                }

                if (result != null && result.Success)
                {
                    result = this.SaveRegister(s_dev_name, service, value, protocol);
                }
            }
            else
            {
                // A value of another section type gives code -2, and nothing is written.
                result = new CmdResult(s_dev_name, modBusServiceConfig.ServiceName, -2);
            }
            return result;
        }
    }
}
