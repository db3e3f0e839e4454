using Rennetix.Device;
using Rennetix.ProtocolModBus;
using Rennetix.Protocol;
using Rennetix.Services;
using Rennetix.Services.Service;
using log4net;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Network configuration specific usefull for ECI Do not get the network configuration
    /// </summary>
    public class DirisValueECINetworkCfg : DeviceValue
    {
        public DirisValueECINetworkCfg()
        {
            m_protoValue = new ModBusValue();
            m_serviceValue = new CSectionContentNetwork();
        }

        private static readonly ILog log = LogManager.GetLogger(typeof(DirisValueECINetworkCfg));

        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            // The device is never queried. The service value is filled with fixed
            // current-transformer settings, primary 2 and secondary 5 A, and every read returns
            // OK.
            var network = m_serviceValue as CSectionContentNetwork;
            //We don't read the configuration
            network.CTPrimary = 2;
            network.CTSecondary = CTSecondary.Value_5_A;

            return new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
        }

        /// <summary>
        /// Writes the service forced.
        /// </summary>
        /// <param name="s_dev_name">Name of the s_dev.</param>
        /// <param name="service">The service.</param>
        /// <param name="value">The value.</param>
        /// <param name="protocol">The protocol.</param>
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            // Nothing is sent to the device. Any written network configuration is acknowledged as
            // OK and discarded.
            return new CmdResultOK(s_dev_name, service.ServiceName);
        }

        protected override void UpdateServiceValue(object cacheParam = null)
        {
        }
    }
}
