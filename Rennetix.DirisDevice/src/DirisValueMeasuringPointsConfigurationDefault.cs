using log4net;
using Rennetix.Device;
using Rennetix.Modules;
using Rennetix.ProtocolModBus;
using Rennetix.Protocol;
using Rennetix.Services;
using Rennetix.Services.Diagnostic;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// This is value class group is defined to read the Fetching the Measuring Point information Load Measuring Points of the Diris devices.
    /// The Mandatory Load Measuring Point configuration will be fetched from the IDiagnostic Polling service.
    /// </summary>
    public class DirisValueMeasuringPointsConfigurationDefault : DeviceValue
    {
        /// <summary>
        /// Logger reference.
        /// </summary>
        private static readonly ILog _log = LogManager.GetLogger(typeof(DirisValueMeasuringPointsConfigurationDefault));
        
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="xml_node_param">configuration xml node</param>
        public DirisValueMeasuringPointsConfigurationDefault(XElement xml_node_param)
        {
            // The XML node is not read; every instance starts with an empty Modbus value list and
            // an empty measuring-point set, whichever constructor is used.
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CCfgMeasuringPoints();
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public DirisValueMeasuringPointsConfigurationDefault()
        {
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CCfgMeasuringPoints();
        }

        /// <summary>
        ///  Function to update the service value.
        /// </summary>
        /// <param name="cacheParam"></param>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
        }

        /// <summary>
        /// Method to force a reading of the service
        /// </summary>
        /// <param name="deviceId">The device id</param>
        /// <param name="param">The polling period</param>
        /// <returns>The result with status and value</returns>
        public override ICmdResult ReadServiceForced(string deviceId, object param)
        {
            // logging 
            _log.Debug(string.Format("DirisValueMeasuringPointsConfigurationDefault::Device={0}", deviceId));
            // The diagnostic polling service is looked up by its interface name, so the lookup key
            // follows the type name.
            string pollingServiceName = typeof(IDiagPolling).Name;
            // Preset as the failure result so that a device without the polling service returns
            // this error and nothing else.
            ICmdResult polling_service_result = new CmdResult(deviceId, pollingServiceName, ErrorCodes.FAILED_UNDEFINED_REASON, "Unable to find the service");
            IService service = BaseDevice.Services.FindService(pollingServiceName);
            if (service != null)
            {
                // Only the Success flag of this read is used below; its value is not copied into
                // the configuration.
                ICmdResult result = service.ReadServiceForced(deviceId, param, true);
                CCfgMeasuringPoints swgrpInstance = new CCfgMeasuringPoints();
                // The load measuring points are built from whether the polling read succeeded, so
                // a failed read still yields a configuration rather than an error.
                DirisValueMeasuringPointsConfigurationCommon.AddLoadMeasuringPoints(swgrpInstance, result.Success);
                SetServiceValue(swgrpInstance, param);
                _log.Debug(string.Format("DirisValueMeasuringPointsConfigurationDefault::Device={0}::Result={1}", deviceId, result.Success));
                // Reported as OK even when the polling read failed, because the failure is already
                // reflected in the measuring points just stored.
                polling_service_result = new CmdResultOK(deviceId, Cfg.ServiceName, GetServiceValue(param));
            }
            else
            {
                _log.Warn(string.Format("DirisValueMeasuringPointsConfigurationDefault:Unable to find the IDiagPolling service::Device={0} ", deviceId));
            }
            return polling_service_result;
        }

        /// <summary>
        /// Method to write the measuring point configuration.
        /// It will not write anything, but return the same result. 
        /// </summary>
        /// <param name="s_dev_name">Device Name</param>
        /// <param name="protocol">Protocol</param>
        /// <param name="serviceCfg">The service configuration</param>
        /// <param name="value">The value to write</param>
        /// <returns>the command result</returns>
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg serviceCfg, CValue value, Protocol.Protocol protocol)
        {
            // Nothing is sent to the device; the write returns the current cached value as an OK
            // result so callers treat it as accepted.
            return new CmdResultOK(s_dev_name, Cfg.ServiceName, GetServiceValue(null));
        }
    }
}
