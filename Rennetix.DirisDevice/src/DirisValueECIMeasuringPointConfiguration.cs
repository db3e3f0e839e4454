using log4net;
using Rennetix.Device;
using Rennetix.Modules;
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
    /// Represents measuring points configuration.
    /// </summary>
    /// <remarks>
    /// Measuring points configuration is provided by ICfgSectionContentInputs to support the 4690 App.
    /// </remarks>
    public class DirisValueECIMeasuringPointConfiguration : DeviceValue
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(DirisValueECIMeasuringPointConfiguration));

        /// <summary>
        /// Initializes a new instance of the <see cref="DirisValueECIMeasuringPointConfiguration"/> class.
        /// </summary>
        public DirisValueECIMeasuringPointConfiguration()
        {
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CCfgMeasuringPoints();
        }

        /// <summary>
        /// Updates the service value.
        /// </summary>
        /// <param name="cacheParam">The cache param.</param>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
        }

        /// <summary>
        /// Reads the service forced.
        /// </summary>
        /// <param name="s_dev_name">Name of the s_dev.</param>
        /// <param name="param">The parameter.</param>
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            // A fresh container is built on each call, so points from an earlier read never carry
            // over.
            CCfgMeasuringPoints cfgMeasuringPoints = new CCfgMeasuringPoints();

            //Read inputs configuration
            IService inputsConfiguration = BaseDevice.Services.FindService("ICfgSectionContentInputs");
            // If the inputs service is not registered, no DIGITAL_INPUT result is recorded and the
            // command still returns OK with no points.
            if (inputsConfiguration != null)
            {
                ICmdResult readResult = inputsConfiguration.ReadServiceForced(s_dev_name, param, true);

                if (readResult.Success)
                {
                    var measuringPoints = MapInputsToMeasuringPoints(readResult);
                    cfgMeasuringPoints.Points.AddRange(measuringPoints);
                    cfgMeasuringPoints.Results.Add(MeasuringPointType.DIGITAL_INPUT, (int)ErrorCode.ERROR_OK);
                }
                else
                {
                    log.Error("Unable to read the ICfgSectionContentInputs service");
                    cfgMeasuringPoints.Results.Add(MeasuringPointType.DIGITAL_INPUT, (int)ErrorCode.ERROR_KO);
                }
            }

            // The service value is replaced even when the read failed, so the cached points always
            // reflect the latest attempt.
            ServiceValue = cfgMeasuringPoints;
            return new CmdResultOK(s_dev_name, Cfg.ServiceName, GetServiceValue(param));
        }

        /// <summary>
        /// Maps inputs configuration to measuring points
        /// </summary>
        /// <param name="readResult">The read result.</param>
        private static List<CMeasuringPoint> MapInputsToMeasuringPoints(ICmdResult readResult)
        {
            // Only inputs in WATTMETER_ONOFF mode become measuring points, and other modes are
            // left out. Index is the position in the full input list, not in the filtered one, so
            // the write path can address Inputs[Index] directly. For example, if only inputs 2 and
            // 5 are in that mode, the points get Index 2 and 5.
            List<CMeasuringPoint> measuringPoints = null;

            CSectionContentInputsECI configuration = readResult.Value as CSectionContentInputsECI;

            measuringPoints = configuration.Inputs.Where(input => input.Mode == InputMode.WATTMETER_ONOFF).Select(input =>
            {
                CMeasuringPoint measuringPoint = new CMeasuringPoint();
                measuringPoint.Type = MeasuringPointType.DIGITAL_INPUT.ToString();
                measuringPoint.Index = configuration.Inputs.IndexOf(input);
                measuringPoint.Name = input.Name;
                measuringPoint.Unit = (int)input.Unit;
                measuringPoint.IsAvailable = true;
                return measuringPoint;
            }).ToList();

            return measuringPoints;
        }

        /// <summary>
        /// Writes the service forced.
        /// </summary>
        /// <param name="s_dev_name">Name of the s_dev.</param>
        /// <param name="serviceConfiguration">The serviceConfiguration.</param>
        /// <param name="value">The value.</param>
        /// <param name="protocol">The protocol.</param>
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg serviceConfiguration, CValue value, Rennetix.Protocol.Protocol protocol)
        {
            ICmdResult answer;
            string serviceToRead = "ICfgSectionContentInputs";
            IService inputService = BaseDevice.Services.FindService(serviceToRead);
            if (inputService != null)
            {
                // The current input block is read from the device first, so every field the app
                // does not send is written back unchanged.
                ICmdResult readResult = inputService.ReadServiceForced(s_dev_name, null, true);

                if (readResult.Success)
                {
                    var inputConfiguration = CreateInputConfigurationValueToWrite(s_dev_name, readResult, value);
                    // The whole input block is written back, not only the renamed inputs.
                    answer = inputService.WriteServiceForced(s_dev_name, inputConfiguration, null);
                }
                else
                {
                    log.ErrorFormat("WriteServiceForced::Unable to read the {0} service", serviceToRead);
                    answer = new CmdResult(s_dev_name, Cfg.ServiceName, (int)ErrorCode.ERROR_KO, string.Format("Unable to read the data"));
                }
            }
            else
            {
                log.ErrorFormat("WriteServiceForced::Unable to find the {0} service", serviceToRead);
                answer = new CmdResult(s_dev_name, Cfg.ServiceName, (int)ErrorCode.ERROR_PARAM, string.Format("Unable to read the data"));
            }

            return answer;
        }

        /// <summary>
        /// Creates a new input configuration to be written to the device
        /// </summary>
        /// <param name="s_dev_name">The s_dev_name.</param>
        /// <param name="readResult">The current input configuration.</param>
        /// <param name="value">Measuring points to set.</param>
        /// <returns>The new input configuration.</returns>
        private CValue CreateInputConfigurationValueToWrite(string s_dev_name, ICmdResult readResult, CValue value)
        {
            // Only the Name of inputs in WATTMETER_ONOFF mode is changed. Points for inputs in any
            // other mode are ignored without a log entry.
            CCfgMeasuringPoints cfgMeasuringPoints = value as CCfgMeasuringPoints;

            CSectionContentInputsECI inputsConfiguration = readResult.Value as CSectionContentInputsECI;
            if (inputsConfiguration != null)
            {
                // Update related inputs
                foreach (CMeasuringPoint measuringPoint in cfgMeasuringPoints.Points)
                {
                    // A point whose index is past the end of the device's input list is logged and
                    // skipped, and the remaining points are still applied.
                    if (measuringPoint.Index < inputsConfiguration.Inputs.Count)
                    {
                        //ECI don't have outputconfiguration, so update all type of inputs to be compatible with 4690 app
                        if (inputsConfiguration.Inputs[measuringPoint.Index].Mode == InputMode.WATTMETER_ONOFF)
                        {
                            //name can be empty because not in app
                            if (!String.IsNullOrEmpty(measuringPoint.Name))
                            {
                                inputsConfiguration.Inputs[measuringPoint.Index].Name = measuringPoint.Name;
                            }
                        }
                    }
                    else
                    {
                        log.ErrorFormat("CreateInputConfigurationValueToWrite::Invalid index::Index={0}", measuringPoint.Index);
                    }
                }
            }
            else
            {
                log.Error("CreateInputConfigurationValueToWrite::The load content section is null");
            }

            // Returns the object read from the device, modified in place, or null when it was not
            // an ECI input section.
            return inputsConfiguration;
        }
    }
}
