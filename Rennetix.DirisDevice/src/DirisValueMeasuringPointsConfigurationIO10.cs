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
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Allows to read and write DiRIS IO10 measurement points configuration
    /// </summary>
    public class DirisValueMeasuringPointsConfigurationIO10
        : DeviceValue
    {
        private static readonly ILog _logger = LogManager.GetLogger(typeof(DirisValueMeasuringPointsConfigurationIO10));

        /// <summary>
        /// Contructor.
        /// </summary>
        /// <param name="xml_node_param">XML configuration node</param>
        public DirisValueMeasuringPointsConfigurationIO10(XElement xml_node_param)
            : base()
        {
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CCfgMeasuringPoints();
        }

        /// <summary>
        /// Default Constructor.
        /// </summary>
        public DirisValueMeasuringPointsConfigurationIO10()
            : base()
        {
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CCfgMeasuringPoints();           
        }

        protected override void UpdateServiceValue(object cacheParam = null)
        {
        }

        /// <summary>
        /// Generic method to read service bypassing cache synchronisation
        /// </summary>
        /// <param name="s_dev_name"> Device Name </param>
        /// <param name="param"> parameters used other than Device and ServiceCfg (page offset...etc) </param>
        /// <returns> Result of command. Could be product specific or be a type of CmdResult with succes status and service value  </returns>
        public override ICmdResult ReadServiceForced(String s_dev_name, Object param)
        {
            CCfgMeasuringPoints result = new CCfgMeasuringPoints();

            //Load
            IService loadsService = BaseDevice.Services.FindService("ICfgSectionContentLogicalIO", checkVersion:true);
            if (loadsService != null)
            {
                var typesDictionary = param as Dictionary<ParamType, List<int>>;

                // A null or non-dictionary parameter means read everything; a dictionary without
                // MEASURINGPOINT_INPUT_KWH skips the input read and leaves INPUT out of Results.
                if (typesDictionary == null || typesDictionary.Any(item => item.Key == ParamType.MEASURINGPOINT_INPUT_KWH))
                {
                    // The whole parameter object is passed on, so the logical IO service sees the
                    // same index dictionary built for the write.
                    var readLoadResult = loadsService.ReadServiceForced(s_dev_name, param, true);

                    if (readLoadResult.Success)
                    {
                        List<CMeasuringPoint> loadPoints = MapInputsToMeasuringPoints(readLoadResult);
                        result.Points.AddRange(loadPoints);
                        result.Results.Add(MeasuringPointType.INPUT, 0);
                    }
                    else
                    {
                        _logger.Error("Unable to read the ICfgSectionContentLogicalIO service");
                        result.Results.Add(MeasuringPointType.INPUT, -4);
                    }
                }
            }                                                                        
            // The point list is stored even when no input section was read, so callers always get
            // a value; a failed read shows only as -4 under INPUT in Results.
            SetServiceValue(result, param);           
            
            // The result is always reported as OK, whatever happened in the reads above.
            return new CmdResultOK(s_dev_name, Cfg.ServiceName, GetServiceValue(param));
        }

        /// <summary>
        /// Map the loads to measuring points
        /// </summary>
        /// <param name="readResult"> the result of the read command </param>
        /// <returns> A list of measuring points for the loads </returns>
        private List<CMeasuringPoint> MapLoadsToMeasuringPoints(ICmdResult readResult)
        {
            // Indexes follow the order of LoadValues, starting at 0, so point index N refers to
            // LoadValues[N].
            List<CMeasuringPoint> measuringPoints = null;
            try
            {
                var readValue = readResult.Value as CSectionContentLoadDefinitionB30;

                int index = 0;
                measuringPoints =
                    readValue.LoadValues
                        .Select(load =>
                        new CMeasuringPoint
                        {
                            Type = MeasuringPointType.LOAD.ToString(),
                            Index = index++,
                            Name = load.LoadName,
                            Localization = load.Localization,
                            Fluid = load.Nature,
                            Use = load.Usage,
                            IsAvailable = load.IsEnabled
                        })
                        .ToList();
            }
            catch (Exception e)
            {
                _logger.Error(string.Format(
                    "Unable to map the loads to measuring points" +
                    "::Deivce={0}" +
                    "::Type={1}",
                    BaseDevice,
                    BaseDevice.TypeName), e);
            }
            return measuringPoints;
        }

        /// <summary>
        /// Map the inputs to measuring points
        /// </summary>
        /// <param name="readResult"> the result of the read command </param>
        /// <returns> A list of measuring points for the inputs </returns>
        private List<CMeasuringPoint> MapInputsToMeasuringPoints(ICmdResult readResult)
        {
            // Stays null if the section is of another type or mapping throws; the error is logged,
            // not rethrown.
            List<CMeasuringPoint> measuringPoints = null;
            try
            {
                var readValue = readResult.Value as CSectionContentIOIO10;
                // Only inputs in COUNTER mode become measuring points, so other inputs are absent
                // and the indexes in the list can have gaps.
                measuringPoints = readValue.InputsList
                .OfType<CfgLogicalIO10Input>()
                .Where(input => input.Mode == LogicalIOFunction.COUNTER)
                .Select(input =>
                    new CMeasuringPoint
                    {
                        Type = MeasuringPointType.INPUT.ToString(),
                        Index = input.Index - 1,
                        Name = input.MultiFluidName,
                        Unit = (int)input.PulseMeterUnit,
                        UnitScale = input.PulseMeterWeight,
                        Use = input.Usage,
                        Fluid = input.Nature,
                        IsAvailable = true
                    })
                .ToList();
            }
            catch (Exception e)
            {
                _logger.Error(string.Format(
                    "Unable to map the input to measuring points" +
                    "::Deivce={0}" +
                    "::Type={1}",
                    BaseDevice,
                    BaseDevice.TypeName), e);
            }
            return measuringPoints;
        }

        /// <summary>
        /// Get command to write desired measuring point configuration
        /// </summary>
        /// <param name="s_dev_name">Device name</param>
        /// <param name="serviceCfg">Service configuration</param>
        /// <param name="value">Value to write</param>
        /// <param name="protocol">Protocol</param>
        /// <returns>Result of command. Could be product specific or be a type of CmdResult with succes status and service value </returns>
        public override ICmdResult WriteServiceForced(String s_dev_name, ServiceCfg serviceCfg, CValue value, Rennetix.Protocol.Protocol protocol)
        {
            ICmdResult commandResult = null;

            var readWriteParameters = CreateReadWriteParameters(value);

            // Loads are written first; a failure here skips the input write but not the final
            // read.
            commandResult = UpdateConfiguration(s_dev_name, value, readWriteParameters, MeasuringPointType.LOAD,
                                                (devName, readResult, toUpdate) => CreateLoadConfigurationValueToWrite(devName, readResult, toUpdate));

            //We are stopping the write operation only if the update of the load content fail
            //We want to try to update all the parameters
            if (commandResult.Success)
            {
                commandResult = UpdateConfiguration(s_dev_name, value, readWriteParameters, MeasuringPointType.INPUT,
                                    (devName, readResult, toUpdate) => CreateInputConfigurationValueToWrite(devName, readResult, toUpdate));
            }

            //We launch a read at the end even if one of the write failed
            //We want to make sure we won't send partial answer         
            ICmdResult writeResult = commandResult;
            commandResult = ReadServiceForced(s_dev_name, readWriteParameters);
            if (commandResult.Success)
            {
                var measuringPointsToUpdate = value as CCfgMeasuringPoints;
                var result = commandResult.Value as CCfgMeasuringPoints;

                // Keeps only points whose Index and Type match a requested point, so the answer
                // mirrors the request rather than the whole device.
                result.Points = result.Points.Where(point => measuringPointsToUpdate.Points.Any(pointToUpdate => pointToUpdate.Index == point.Index && pointToUpdate.Type == point.Type)).ToList();
            }

            return writeResult.Success ? commandResult : writeResult;
        }

        /// <summary>
        /// Update the configuration
        /// </summary>
        /// <param name="s_dev_name">Device name</param>
        /// <param name="value">The value to write</param>
        /// <param name="param">The parameters to read the service</param>
        /// <param name="pointType">The point type to update</param>
        /// <param name="createConfigurationValue">The function to create the configuration value to will to update</param>
        /// <returns>The result</returns>
        private ICmdResult UpdateConfiguration(string s_dev_name, CValue value, object param, MeasuringPointType pointType, Func<string, ICmdResult, CValue, CValue> createConfigurationValue)
        {
            ICmdResult commandResult;
            string serviceName = pointType == MeasuringPointType.LOAD ? "ICfgSectionContentLoadDefinition" : "ICfgSectionContentLogicalIO";

            var measuringPointsValue = value as CCfgMeasuringPoints;
            // Only points of the given type are considered; with none, nothing is read or written
            // and an OK result is returned.
            var measuringPointsToUpdate = measuringPointsValue != null ? measuringPointsValue.Points.Where(item => item.Type == pointType.ToString()).ToList() : null;
            if (measuringPointsToUpdate != null && measuringPointsToUpdate.Any())
            {
                var configurationService = BaseDevice.Services.FindService(serviceName, checkVersion: true);
                if (configurationService != null)
                {
                    // The current section is read first and edited in place, so fields absent from
                    // the request keep their device values.
                    var readResult = configurationService.ReadServiceForced(s_dev_name, null, true);
                    if (readResult.Success)
                    {
                        var valueToWrite = createConfigurationValue.Invoke(s_dev_name, readResult, value);
                        if (valueToWrite != null)
                        {
                            commandResult = configurationService.WriteServiceForced(s_dev_name, valueToWrite, null);
                        }
                        else
                        {
                            _logger.ErrorFormat("WriteServiceForced::Unable to create write value for the {0} service", serviceName);
                            // -1 marks a build or lookup failure, -4 a failed read, matching the
                            // codes used when reading.
                            commandResult = new CmdResult(s_dev_name, Cfg.ServiceName, -1, string.Format("Unable to create the data"));
                        }
                    }
                    else
                    {
                        _logger.ErrorFormat("WriteServiceForced::Unable to read the {0} service", serviceName);
                        commandResult = new CmdResult(s_dev_name, Cfg.ServiceName, -4, string.Format("Unable to read the data"));
                    }
                }
                else
                {
                    _logger.ErrorFormat("WriteServiceForced::Unable to find the {0} service", serviceName);
                    commandResult = new CmdResult(s_dev_name, Cfg.ServiceName, -1, string.Format("Unable to read the data"));
                }
            }
            else
            {
                commandResult = new CmdResultOK(s_dev_name, Cfg.ServiceName);
            }

            return commandResult;
        }

        /// <summary>
        /// Create the parameters to read and write
        /// </summary>
        /// <param name="value">CCfgMeasuringPoints instance</param>
        /// <returns>The dictionary of addresses to be read / write</returns>
        static Dictionary<ParamType, List<int>> CreateReadWriteParameters(CValue value)
        {
            var parameters = new Dictionary<ParamType, List<int>>();

            var measuringPointsValue = value as CCfgMeasuringPoints;
            var measuringPointsToUpdate = measuringPointsValue != null ? measuringPointsValue.Points.ToList() : null;
            if (measuringPointsToUpdate != null && measuringPointsToUpdate.Any())
            {
                // Load indexes are kept as given, because load points already use 0-based
                // positions.
                var loadsIndex = measuringPointsToUpdate.ToList()
                    .Where(item => item.Type == MeasuringPointType.LOAD.ToString())
                    .Select(item => item.Index).ToList();
                if (loadsIndex.Any())
                {
                    parameters.Add(ParamType.LOADS_TYPES, loadsIndex);
                }

                // The DiRIS is starting the index at 1 instead of 0
                var inputsIndex = measuringPointsToUpdate.ToList()
                    .Where(item => item.Type == MeasuringPointType.INPUT.ToString())
                    .Select(item => item.Index + 1).ToList();
                if (inputsIndex.Any())
                {
                    parameters.Add(ParamType.MEASURINGPOINT_INPUT_KWH, inputsIndex);
                }
            }

            return parameters;
        }

        /// <summary>
        /// Create the load configuration to write
        /// </summary>
        /// <param name="s_dev_name">Device name</param>
        /// <param name="readResult">The read result</param>
        /// <param name="value">The value to write</param>
        /// <returns>The load configuration section</returns>
        private CValue CreateLoadConfigurationValueToWrite(string s_dev_name, ICmdResult readResult, CValue value)
        {
            var measuringPointsValue = value as CCfgMeasuringPoints;
            var loadConfigurationSection = readResult.Value as CSectionContentLoadDefinitionB30;
            if (loadConfigurationSection != null)
            {
                // Points with an index past the end of LoadValues are ignored without a log entry;
                // only load points are considered.
                foreach (var pointToUpdate in measuringPointsValue.Points.Where(item => item.Type == MeasuringPointType.LOAD.ToString() && item.Index < loadConfigurationSection.LoadValues.Count))
                {
                    // An empty name, or a Fluid or Use without a value, leaves that field as read.
                    if (!string.IsNullOrEmpty(pointToUpdate.Name))
                    {
                        loadConfigurationSection.LoadValues[pointToUpdate.Index].LoadName = pointToUpdate.Name;
                    }

                    if (pointToUpdate.Fluid.HasValue)
                    {
                        loadConfigurationSection.LoadValues[pointToUpdate.Index].Nature = pointToUpdate.Fluid.Value;
                    }

                    if (pointToUpdate.Use.HasValue)
                    {
                        loadConfigurationSection.LoadValues[pointToUpdate.Index].Usage = pointToUpdate.Use.Value;
                    }
                }
            }
            else
            {
                _logger.Error("CreateLoadConfigurationValueToWrite::The load content section is null");
            }

            return loadConfigurationSection;
        }

        /// <summary>
        /// Create the input configuration to write
        /// </summary>
        /// <param name="s_dev_name">Device name</param>
        /// <param name="readResult">The read result</param>
        /// <param name="value">The value to write</param>
        /// <returns>The diris logical input configuration section</returns>
        private CValue CreateInputConfigurationValueToWrite(string s_dev_name, ICmdResult readResult, CValue value)
        {
            var measuringPointsValue = value as CCfgMeasuringPoints;
            var diristLogicalInputSection = readResult.Value as CSectionContentIOIO10;
            if (diristLogicalInputSection != null)
            {
                foreach (var pointToUpdate in measuringPointsValue.Points.Where(item => item.Type == MeasuringPointType.INPUT.ToString()))
                {
                    // Matches the device input number, which is the point index plus 1.
                    var configurationInput = diristLogicalInputSection.InputsList.OfType<CfgLogicalIO10Input>().FirstOrDefault(input => input.Index == pointToUpdate.Index + 1);
                    if (configurationInput != null)
                    {
                        if (!string.IsNullOrEmpty(pointToUpdate.Name))
                        {
                            configurationInput.MultiFluidName = pointToUpdate.Name;
                        }

                        if (pointToUpdate.Fluid.HasValue)
                        {
                            configurationInput.Nature = pointToUpdate.Fluid.Value;
                        }

                        if (pointToUpdate.Use.HasValue)
                        {
                            configurationInput.Usage = pointToUpdate.Use.Value;
                        }

                        if (pointToUpdate.UnitScale.HasValue)
                        {
                            configurationInput.PulseMeterWeight = pointToUpdate.UnitScale.Value;
                        }
                    }
                    else
                    {
                        _logger.ErrorFormat("CreateInputConfigurationValueToWrite::Invalid index::Index={0}", pointToUpdate.Index);
                        // A single unknown index drops the whole section, so no input is written,
                        // but later points are still checked and logged.
                        diristLogicalInputSection = null;
                    }
                }

            }
            else
            {
                _logger.Error("CreateInputConfigurationValueToWrite::The load content section is null");
                diristLogicalInputSection = null;
            }

            return diristLogicalInputSection;
        }
    }
}
