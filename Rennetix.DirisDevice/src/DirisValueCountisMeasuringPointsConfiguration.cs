using log4net;
using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Constructs DirisValueCountisMeasuringPointsConfiguration from provided xml element.
    /// </summary>
    public class DirisValueCountisMeasuringPointsConfiguration : DeviceValue
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(DirisValueMeasuringPointsConfigurationCommon));

        /// <summary>
        /// Constructs DirisValueCountisMeasuringPointsConfiguration from provided xml element.
        /// </summary>
        /// <param name="xml_node_param">Xml element according to Sim diris configuration devices scheme.</param>
        public DirisValueCountisMeasuringPointsConfiguration(XElement xml_node_param)
        {
            // Both constructors start with an empty point list; the real content is built on each
            // forced read.
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CCfgMeasuringPoints();
        }

        /// <summary>
        /// Constructs DirisValueCountisMeasuringPointsConfiguration.
        /// </summary>
        public DirisValueCountisMeasuringPointsConfiguration()
        {
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CCfgMeasuringPoints();
        }

        /// <summary>
        /// Update the value of service element according to protocol value.
        /// Nothing to be done.
        /// </summary>
        /// <param name="cacheParam">cacheParam.</param>
        protected override void UpdateServiceValue(object cacheParam = null){}

        /// <summary>
        /// Updates service value.
        /// </summary>
        /// <param name="s_dev_name">Device name.</param>
        /// <param name="param">Update parameters.</param>
        /// <returns>ICmdResult.</returns>
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult command_res = null;
            Dictionary<ParamType, List<int>> dictionary = param as Dictionary<ParamType, List<int>>;
            ProtocolModBus.ProtocolModBus protocol = Protocol as ProtocolModBus.ProtocolModBus;

            // A new object is built and assigned to ServiceValue instead of filling the existing
            // one, so no points from an earlier read remain.
            CCfgMeasuringPoints measuringPoints = new CCfgMeasuringPoints();
            // The point count comes from the meter on every read, so the list follows what the
            // connected meter reports.
            int? maxNumOfImpulseMeters = DirisValueImpulseMetersCountisCi.GetNumberOfImpulseMeters(protocol);
            DirisValueMeasuringPointsConfigurationCommon.AddMultiFluidMeasuringPoints(measuringPoints, maxNumOfImpulseMeters);

            this.ServiceValue = measuringPoints;
            // The dictionary cast of param is not used when building the result; param is only
            // passed on to GetServiceValue.
            command_res = new CmdResultOK(s_dev_name, Cfg.ServiceName, GetServiceValue(param));
            return command_res;
        }

        /// <summary>
        /// Forces writes service value.
        /// </summary>
        /// <param name="s_dev_name">Device name.</param>
        /// <param name="serviceCfg">Service configuration.</param>
        /// <param name="value">Value to be written.</param>
        /// <param name="protocol">Protocol instance.</param>
        /// <returns>ICmdResult.</returns>
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg serviceCfg, CValue value, Protocol.Protocol protocol)
        {
            // Writing sends nothing to the meter; it only returns the current value as a success.
            return new CmdResultOK(s_dev_name, Cfg.ServiceName, GetServiceValue(null));
        }
    }
}
