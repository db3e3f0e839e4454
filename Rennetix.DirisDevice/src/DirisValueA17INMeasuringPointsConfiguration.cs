/*
 * Presents the device's inputs configuration as a list of alarm measuring points, and writes such
 * a list back as inputs configuration. A read fetches the inputs section through the service found
 * by name. It maps each input of type ConfigAlert to an ALARM point keyed by the input's position,
 * and stores that list as this value. A write reads the current section again, marks the inputs at
 * the indexes of ALARM points as ConfigAlert, and passes the changed section to the same service's
 * write. Both paths depend on the inputs service being found in BaseDevice.Services.
 */
using log4net;
using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using Rennetix.Services.Service.Cfg;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Exposes the first two inputs set as ConfigAlert as alarm measuring points, using the inputs
    /// configuration service as the source.
    /// </summary>
    public class DirisValueA17INMeasuringPointsConfiguration : DeviceValue
    {
        #region Logger

        private static readonly ILog log = LogManager.GetLogger(typeof(DirisValueA17INMeasuringPointsConfiguration));
        #endregion

        #region Fields

        /// <summary>
        /// NO_ERROR is recorded as the ALARM result after a successful read. SERVICE_NOT_FOUND is
        /// the code a write returns when the inputs service is missing.
        /// </summary>
        private const int NO_ERROR = 0;
        private const int SERVICE_NOT_FOUND = -1;
        #endregion

        #region Constructor

        /// <summary>
        /// The value starts with an empty ModBus value list and an empty measuring points
        /// configuration, held in the inherited fields.
        /// </summary>
        public DirisValueA17INMeasuringPointsConfiguration()
        {
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CCfgMeasuringPoints();
        }
        #endregion

        #region DeviceValue Overrides
        /// <summary>
        /// Nothing is computed here. The stored value changes only through SetServiceValue in
        /// ReadServiceForced.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {

        }

        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            CCfgMeasuringPoints cfg = new CCfgMeasuringPoints();
            Rennetix.Modules.IService service;
            ICmdResult readResult = null;
            // If the inputs service is absent, no alarm result is recorded and an empty point list
            // is still returned as a success.
            service = BaseDevice.Services.FindService("ICfgSectionContentInputs", null, true);
            if (service != null)
            {
                // A fresh read of the inputs section is forced, passing the caller's param
                // through.
                var serviceResult = service.ReadServiceForced(s_dev_name, param, true);
                if (serviceResult.Success)
                {
                    List<CMeasuringPoint> points = MapToMeasuringPoints(serviceResult);
                    cfg.Points.AddRange(points);
                    cfg.Results.Add(MeasuringPointType.ALARM, NO_ERROR);
                }
                else
                {
                    log.Error("Unable to read the ICfgSectionContentInputs service");
                    // The point list stays empty, but the ALARM result records an error code
                    // rather than being left out.
                    cfg.Results.Add(MeasuringPointType.ALARM, (int)DriverEnumError.DATA_RECEIVED_CORRUPTED);
                }
            }

            // The value is stored before the result is built, because the result reports
            // GetServiceValue(param) rather than cfg itself.
            SetServiceValue(cfg, param);
            readResult = new CmdResultOK(s_dev_name, Cfg.ServiceName, GetServiceValue(param));
            return readResult;
        }

        private static List<CMeasuringPoint> MapToMeasuringPoints(ICmdResult readResult)
        {
            List<CMeasuringPoint> points = new List<CMeasuringPoint>();
            CSectionContentInputsA17 input = readResult.Value as CSectionContentInputsA17;
            // Index is the input's position in the section. For example, if inputs 1 and 3 are
            // ConfigAlert, the points get Index 1 and 3 with those inputs' labels as names, and
            // each is marked available.
            for (int i = 0; i < input.Inputs.Count; i++)
            {
                if (input.Inputs[i].InputType == InputCfg.ConfigAlert)
                {

                    CMeasuringPoint point = new CMeasuringPoint
                    {
                        Type = MeasuringPointType.ALARM.ToString(),
                        Index = i,
                        Name = input.Inputs[i].InputLabel.ToString(),
                        IsAvailable = true,
                    };

                    points.Add(point);
                }
            }
            return points;
        }
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg serviceConfiguration, CValue value, Rennetix.Protocol.Protocol protocol)
        {
            const string SERVICE_NAME = "ICfgSectionContentInputs";
            ICmdResult writeResult;
            var service = BaseDevice.Services.FindService(SERVICE_NAME, null, true);
            if (service != null)
            {
                // The current inputs configuration is read first, so that the write sends back a
                // full section.
                var serviceResult = service.ReadServiceForced(s_dev_name, null, true);
                if (serviceResult.Success)
                {
                    // The points are only checked against the number of inputs, and a bad index is
                    // just logged. The inputs at the indexes of the alarm points are set as
                    // ConfigAlert.
                    var cfg = CreateInputConfigurationValueToWrite(s_dev_name, serviceResult, value);
                    // The section returned by the read, changed in place, is what gets written.
                    // The inner service's result is returned as it is.
                    writeResult = service.WriteServiceForced(s_dev_name, cfg, null);

                }
                else
                {
                    log.ErrorFormat("WriteServiceForced::Unable to read the {0} service", SERVICE_NAME);
                    // No write is sent when the current section cannot be read.
                    writeResult = new CmdResult(s_dev_name, Cfg.ServiceName, (int)DriverEnumError.DATA_RECEIVED_CORRUPTED, string.Format("Unable to read the data"));
                }
            }
            else
            {
                log.ErrorFormat("WriteServiceForced::Unable to find the {0} service", SERVICE_NAME);
                writeResult = new CmdResult(s_dev_name, Cfg.ServiceName, SERVICE_NOT_FOUND, string.Format("Unable to read the data"));
            }
            return writeResult;

        }
        private CValue CreateInputConfigurationValueToWrite(string s_dev_name, ICmdResult readResult, CValue value)
        {
            CCfgMeasuringPoints points = value as CCfgMeasuringPoints;
            CSectionContentInputsA17 input = readResult.Value as CSectionContentInputsA17;
            if (input != null)
            {
                // Points can only add ConfigAlert. An input that is already ConfigAlert keeps that
                // type even if no point names its index, and non-ALARM points change nothing. For
                // example, with 4 inputs and points at Index 2 and 5, input 2 becomes ConfigAlert
                // and index 5 is logged and skipped.
                foreach (var p in points.Points)
                {
                    if (p.Index < 0 || p.Index >= input.Inputs.Count)
                    {
                        log.ErrorFormat("CreateInputConfigurationValueToWrite::Invalid index::Index={0}", p.Index);
                    }
                    else if (p.Type == MeasuringPointType.ALARM.ToString())
                    {
                        input.Inputs[p.Index].InputType = InputCfg.ConfigAlert;
                    }
                }
            }
            else
            {
                log.Error("CreateInputConfigurationValueToWrite::The load content section is null");
            }

            // When the read value is not a CSectionContentInputsA17, null is returned and then
            // passed on to the write.
            return input;
        }
        #endregion

    }
}
