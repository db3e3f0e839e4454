/*
 * Builds the list of measuring points a Diris device offers. It adds one Impulse point per impulse
 * meter reported by the device, then a single Load point. A result code for each point type is
 * recorded alongside the list. The Load entry depends on the impulse count having been read: if
 * that read fails, both types are marked with a communication problem. Writing changes nothing on
 * the device and only returns the current value.
 */
using log4net;

using Rennetix.Device;
using Rennetix.Driver;
using Rennetix.Manager;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using Rennetix.Services.Service.Cfg;

using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    public class DirisValueMeasuringPointsConfigurationCommon : DeviceValue
    {

        private static readonly ILog log = LogManager.GetLogger(typeof(DirisValueMeasuringPointsConfigurationCommon));

        public DirisValueMeasuringPointsConfigurationCommon(XElement xml_node_param)
        {
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CCfgMeasuringPoints();
        }

        public DirisValueMeasuringPointsConfigurationCommon()
        {
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CCfgMeasuringPoints();
        }

        protected override void UpdateServiceValue(Object cacheParam = null)
        {
            // Nothing to do.
        }

        /// <summary>
        /// Builds a fresh section on each call instead of filling m_serviceValue in place, then
        /// stores it with SetServiceValue.
        /// </summary>
        public override ICmdResult ReadServiceForced(string s_dev_name, Object param)
        {

            ICmdResult rslt = null;

            Dictionary<ParamType, List<int>> parameters = param as Dictionary<ParamType, List<int>>;

            ProtocolModBus.ProtocolModBus mod_bus = this.Protocol as ProtocolModBus.ProtocolModBus;

            CCfgMeasuringPoints measuringPoints = new CCfgMeasuringPoints();

            // Null means the impulse meter count could not be read.
            int? numberOfImpulseCount = DirisValueImpulseMetersCommonTable.GetNumberOfImpulseMeters(mod_bus);
            // Must run before AddLoadMeasuringPoints, whose outcome depends on the flag returned
            // here.
            bool communicationOk = AddMultiFluidMeasuringPoints(measuringPoints, numberOfImpulseCount);
            AddLoadMeasuringPoints(measuringPoints, communicationOk);

            SetServiceValue(measuringPoints, param);

            // Always an OK result. A communication failure is reported only through the per-type
            // codes in the section's Results.
            rslt = new CmdResultOK(s_dev_name, Cfg.ServiceName, GetServiceValue(param));

            return rslt;

        }



        /// <summary>
        /// With a count of 3, adds Impulse points with Index 0, 1 and 2 and records RES_OK. With
        /// null, adds no points, logs an error, records a communication problem and returns false.
        /// </summary>
        internal static bool AddMultiFluidMeasuringPoints(CCfgMeasuringPoints cfgMeasuringPoints, int? numberOfImpulseCount)
        {
            bool communicationOk = true;

            if (numberOfImpulseCount.HasValue)
            {
                List<CMeasuringPoint> measuringImpulses = MapInputsToMeasuringPoints(numberOfImpulseCount.Value);
                cfgMeasuringPoints.Points.AddRange(measuringImpulses);
                cfgMeasuringPoints.Results.Add(MeasuringPointType.Impulse, CmdResult.RES_OK);
            }
            else
            {
                communicationOk = false;
                log.Error("Unable to read the number of impulse service");
                cfgMeasuringPoints.Results.Add(MeasuringPointType.Impulse, CmdResult.RES_KO_COMMUNICATION_PROBLEM);
            }
            return communicationOk;
        }

        /// <summary>
        /// When communication failed, adds no Load point, but a Load result is still recorded, so
        /// Results always holds both types after the two calls.
        /// </summary>
        internal static void AddLoadMeasuringPoints(CCfgMeasuringPoints measuringPoints, bool communicationOk)
        {
            if (communicationOk)
            {
                List<CMeasuringPoint> measuringLoads = MapLoadsToMeasuringPoints();
                measuringPoints.Points.AddRange(measuringLoads);
                measuringPoints.Results.Add(MeasuringPointType.Load, CmdResult.RES_OK);
            }
            else
            {
                measuringPoints.Results.Add(MeasuringPointType.Load, CmdResult.RES_KO_COMMUNICATION_PROBLEM);
            }
        }

        /// <summary>
        /// A device always gets exactly one Load point, with Index 0.
        /// </summary>
        private static List<CMeasuringPoint> MapLoadsToMeasuringPoints()
        {
            List<CMeasuringPoint> points = new List<CMeasuringPoint>();

            points.Add(new CMeasuringPoint { Type = MeasuringPointType.Load.ToString(), Index = 0, IsAvailable = true });
            
            return points;
        }

        /// <summary>
        /// Indexes run from 0 to numberOfImpulseCount − 1. A count of zero or less gives an empty
        /// list.
        /// </summary>
        private static List<CMeasuringPoint> MapInputsToMeasuringPoints(int numberOfImpulseCount)
        {
            List<CMeasuringPoint> points = new List<CMeasuringPoint>();

            for (int i = 0; i < numberOfImpulseCount; i++)
            {
                points.Add(new CMeasuringPoint { Type = MeasuringPointType.Impulse.ToString(), Index = i, IsAvailable = true });
            }

            return points;
        }

        /// <summary>
        /// Sends nothing to the device and returns the current service value as a success.
        /// </summary>
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg serviceCfg, CValue value, Protocol.Protocol protocol)
        {
            return new CmdResultOK(s_dev_name, Cfg.ServiceName, GetServiceValue());
        }
    }
}
