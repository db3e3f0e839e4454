/*
 * Builds the meter's list of measuring points from its impulse-meter count rather than from a
 * configuration register block. The read path asks the device how many impulse meters exist and
 * lets the shared helper add multi-fluid points and report whether multi-fluid applies. It then
 * adds load points according to that flag. Writing sends nothing to the device.
 */
using log4net;
using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System.Collections.Generic;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    public class DirisValueMeasuringPointsConfigurationA40v2 : DeviceValue
    {
        /// <summary>
        /// The XML node is not used; both constructors set up the same empty containers.
        /// </summary>
        public DirisValueMeasuringPointsConfigurationA40v2(XElement xml_node_param)
        {
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CCfgMeasuringPoints();
        }
        public DirisValueMeasuringPointsConfigurationA40v2()
        {
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CCfgMeasuringPoints();
        }
        protected override void UpdateServiceValue(object cacheParam = null)
        {
        }
        private static readonly ILog log = LogManager.GetLogger(typeof(DirisValueMeasuringPointsConfigurationA40v2));
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult result = null;
            Dictionary<ParamType, List<int>> SelectedPoints = param as Dictionary<ParamType, List<int>>;
            ProtocolModBus.ProtocolModBus modBusProtocol = Protocol as ProtocolModBus.ProtocolModBus;
            CCfgMeasuringPoints measurePoints = new CCfgMeasuringPoints();
            var numberOfImpulseMeters = DirisValueImpulseMetersA40.GetNumberOfImpulseMeters(modBusProtocol);
            var isMultiFluid = DirisValueMeasuringPointsConfigurationCommon.AddMultiFluidMeasuringPoints(measurePoints, numberOfImpulseMeters);
            DirisValueMeasuringPointsConfigurationCommon.AddLoadMeasuringPoints(measurePoints, isMultiFluid);
            // The built list is stored with SetServiceValue, and the reply returns GetServiceValue
            // for the same param; there is no timeout branch, so this path returns CmdResultOK
            // unless a call throws.
            SetServiceValue(measurePoints, param);
            result = new CmdResultOK(s_dev_name, Cfg.ServiceName, GetServiceValue(param));

            return result;
        }
        /// <summary>
        /// Nothing is written to the device; the current service value is returned as success.
        /// </summary>
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg serviceCfg, CValue value, Protocol.Protocol protocol)
        {
            return new CmdResultOK(s_dev_name, Cfg.ServiceName, GetServiceValue(null));
        }
    }
}
