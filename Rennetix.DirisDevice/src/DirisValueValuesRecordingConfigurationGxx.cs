using Rennetix.Protocol;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Values recording for the Gxx models. These models have a fixed log size, offer no network
    /// services, and depend on the firmware version.
    /// </summary>
    public class DirisValueValuesRecordingConfigurationGxx : DirisValueValuesRecordingConfigurationB30
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DirisValueValuesRecordingConfigurationGxx"/> class.
        /// </summary>
        /// <param name="xml_node_param">The xml_node_param.</param>
        public DirisValueValuesRecordingConfigurationGxx(XElement xml_node_param)
            : base(xml_node_param)
        {
        }

        /// <summary>
        /// Get log size
        /// </summary>
        /// <param name="protocolModBus">pro tocol</param>
        /// <returns>the log size</returns>
        protected override int GetLogSize(ProtocolModBus.ProtocolModBus protocolModBus)
        {
            // The log size is a fixed value, so the device is never queried for it.
            return 8928;
        }

        /// <summary>
        /// Check network services
        /// </summary>
        /// <returns>false</returns>
        protected override bool IsSupportNetworkServices()
        {
            return false;
        }

        /// <summary>
        /// Check the availablity of this service
        /// </summary>
        /// <param name="serviceCfg">Service cfg</param>
        /// <param name="protocol">Protocol</param>
        /// <returns>True if available else False</returns>
        public override bool CheckTheAvailablityOfThisService(ServiceCfg serviceCfg, Protocol.Protocol protocol)
        {
            // Availability depends only on the firmware version compared with
            // m_SupportedJbusVersion; the cfg and protocol arguments are ignored.
            return DirisValueCommonUtilityFunctions.CheckTheAvailablityByJBusVersion(Cfg, Protocol, m_SupportedJbusVersion);
        }
    }
}
