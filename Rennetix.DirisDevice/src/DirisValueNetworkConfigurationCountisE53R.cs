/*
 * Reads and writes an E53R device's network configuration over ModBus. A read fetches one block at
 * m_Address and fills the section content held in m_serviceValue from its first three registers:
 * network type, CT secondary and CT primary. A write sends two single-register writes, the network
 * type at m_Address and the CT primary at m_Address + 2, leaving the CT secondary register
 * unchanged. SaveRegister runs only after both writes succeed. A failed read returns code -4, and
 * a value of the wrong section type returns code -2.
 */
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// E53R network configuration. Here the CT primary register holds a coded value that is
    /// converted through CommonConfigEnum, not cast straight to the enum.
    /// </summary>
    class DirisValueNetworkConfigurationCountisE53R : DirisValueCountisConfiguration
    {
        #region Constructors
        public DirisValueNetworkConfigurationCountisE53R(XElement xml_node_param) : base(xml_node_param)
        {
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CSectionContentNetworkCountisE53R();
        }
        #endregion

        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult result;
            ushort[] read_values;

            var protocolModBus = Protocol as ProtocolModBus.ProtocolModBus;
            // The constructor always sets m_serviceValue to this type, so this cast finds it.
            var sectionContentCountisE453 = m_serviceValue as CSectionContentNetworkCountisE53R;

            // At least three registers must come back, because the decode reads indexes 0 to 2 and
            // would throw on a shorter array.
            read_values = protocolModBus.ReadOperation(m_Address, m_Length);
            if (read_values != null)
            {
                // Address 0x9032 : Network configuration
                sectionContentCountisE453.DeviceNetwork = (NetworkType)read_values[0];
                // Address 0x9033 : CT secondary current(A)
                sectionContentCountisE453.CTSecondary = (CTSecondary)read_values[1];
                // Address 0x9034 : CT Primary value(A)
                sectionContentCountisE453.CTPrimary = CommonConfigEnum.GetRetrofitCTPrimaryFromValue(read_values[2]);
                // The OK result carries the same section object that was just filled, not a copy
                // made here.
                result = new CmdResultOK(s_dev_name, Cfg.ServiceName, this.ServiceValue);
            }
            else
            {
                result = new CmdResult(s_dev_name, Cfg.ServiceName, -4, string.Format("Unable to read the data"));
            }
            return result;
        }


        /// <summary>
        /// Left empty because ReadServiceForced fills the section content directly.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {

        }

        /// <summary>
        /// Writes the network type first and then the coded CT primary, and saves only if the
        /// second write succeeded.
        /// </summary>
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult result = null;
            ushort[] write_value = null;

            ProtocolModBus.ProtocolModBus protocolModBus = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg modBusServiceConfig = service as ServiceModBusCfg;
            CSectionContentNetworkCountisE53R cSectionContentCountis = value as CSectionContentNetworkCountisE53R;
            if (cSectionContentCountis != null)
            {
                // Address 0x9032 : Network configuration
                write_value = new ushort[] { 0 };
                write_value[0] = (ushort)(cSectionContentCountis.DeviceNetwork);
                // One single-register buffer is reused for both writes, so the CT primary
                // overwrites the network type value in it before the second write.
                result = protocolModBus.Write(s_dev_name, modBusServiceConfig, m_Address, write_value);

                // If the network-type write fails, its result is returned and the CT primary is
                // not written.
                if (result != null && result.Success)
                {
                    // Address 0x9034 : CT Rating;
                    write_value[0] = CommonConfigEnum.GetValueFromRetrofitCTPrimary(cSectionContentCountis.CTPrimary);
                    result = protocolModBus.Write(s_dev_name, modBusServiceConfig, (ushort)(m_Address + 2), write_value);
                }

                // At this point result is either the first write's failure or the second write's
                // outcome.
                if (result != null && result.Success)
                {
                    result = this.SaveRegister(s_dev_name, service, value, protocol);
                }
            }
            else
            {
                result = new CmdResult(s_dev_name, modBusServiceConfig.ServiceName, -2);
            }
            return result;
        }
    }
}
