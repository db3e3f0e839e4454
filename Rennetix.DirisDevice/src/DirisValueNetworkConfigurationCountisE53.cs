using Rennetix.ProtocolModBus;
using Rennetix.Protocol;
using Rennetix.Services;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Network configuration for the Countis E53. Reading is inherited; this class overrides only
    /// the write.
    /// </summary>
    public class DirisValueNetworkConfigurationCountisE53 : DirisValueNetworkConfigurationCountis
    {
        #region Constructors
        public DirisValueNetworkConfigurationCountisE53(XElement xml_node_param)
            : base(xml_node_param)
        {
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CSectionContentNetworkCountis();
        }
        #endregion

        /// <summary>
        /// Same order as for the E43: the network type at m_Address, then the CT primary at
        /// m_Address + 2, with the CT secondary skipped. The save runs only if both writes succeed.
        /// </summary>
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult result = null;
            ushort[] write_value = null;

            ProtocolModBus.ProtocolModBus protocolModBus = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg modBusServiceConfig = service as ServiceModBusCfg;
            CSectionContentNetworkCountis cSectionContentCountis = value as CSectionContentNetworkCountis;
            if (cSectionContentCountis != null)
            {
                // Address 0x9032 : Network configuration
                write_value = new ushort[] { 0 };
                write_value[0] = (ushort)(cSectionContentCountis.DeviceNetwork);
                result = protocolModBus.Write(s_dev_name, modBusServiceConfig, m_Address, write_value);
                if (result == null || !result.Success)
                {
                    return result;
                }

                // Address 0x9034 : CT Rating;
                write_value[0] = (ushort)cSectionContentCountis.CTPrimary;
                // Reached only after the first write succeeded, so this write's success decides
                // whether SaveRegister runs.
                result = protocolModBus.Write(s_dev_name, modBusServiceConfig, (ushort)(m_Address + 2), write_value);

                if (result != null && result.Success)
                {
                    result = this.SaveRegister(s_dev_name, service, value, protocol);
                }
            }
            else
            {
                result = new Rennetix.Protocol.CmdResult(s_dev_name, modBusServiceConfig.ServiceName, -2);
            }
            return result;
        }

        protected override void UpdateServiceValue(object cacheParam = null)
        {
        }
    }
}
