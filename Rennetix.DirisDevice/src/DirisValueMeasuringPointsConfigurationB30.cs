/*
 * Exposes a device's measuring points as one configuration value built from three other services
 * on the same device: the load definition, logical IO and isom feeder definition sections. Reading
 * fetches each section and maps loads, meter-mode inputs and isom feeder entries into
 * CMeasuringPoint records. These are stored with a result code per type in a CCfgMeasuringPoints.
 * Writing groups the requested points by type, then for each type reads the section whole, patches
 * it in place through a type-specific builder and writes it back; the touched sections are then
 * read again. Load and feeder indices are zero-based positions, input indices are the device input
 * index minus one, and CreateReadWriteParameters turns them back into the indices the section
 * services expect.
 */
using log4net;
using Rennetix.Device;
using Rennetix.Modules;
using Rennetix.Protocol;
using Rennetix.Services;
using Rennetix.Services.Service.Cfg;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using CCfgMeasuringPoints = Rennetix.Services.CCfgMeasuringPoints;

namespace Rennetix.DirisDevice
{

    /// <summary>
    /// Device value whose content is gathered from, and written through, other services of
    /// BaseDevice rather than its own protocol value.
    /// </summary>
    public class DirisValueMeasuringPointsConfigurationB30 : DeviceValue
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(DirisValueMeasuringPointsConfigurationB30));

        /// <summary>
        /// Both constructors set up the same pair: a ModBus value list as protocol value and an
        /// empty CCfgMeasuringPoints as service value.
        /// </summary>
        public DirisValueMeasuringPointsConfigurationB30(XElement xml_node_param)
            : base()
        {
            m_protoValue = new ProtocolModBus.ModBusValueList();
            m_serviceValue = new CCfgMeasuringPoints();
        }
        public DirisValueMeasuringPointsConfigurationB30()
            : base()
        {
            m_protoValue = new ProtocolModBus.ModBusValueList();
            m_serviceValue = new CCfgMeasuringPoints();
        }

        /// <summary>
        /// Does nothing: the service value is set in ReadServiceForced from the section services,
        /// not refreshed from a cached protocol value.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
        }

        #region Read Service
        /// <summary>
        /// Reads the selected sections and merges their points. When param is a
        /// Dictionary&lt;ParamType, List&lt;int&gt;&gt;, its keys choose which sections are read,
        /// and it is also forwarded to each section service; otherwise every section whose service
        /// exists is read. A missing service adds neither points nor a Results entry. The returned
        /// result is a CmdResultOK carrying the stored value, so failures show only in the Results
        /// entries of that value.
        /// </summary>
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            CCfgMeasuringPoints cfgMeasuringPoints = new CCfgMeasuringPoints();
            ICmdResult result = null;
            // Null when param is null or of another type, which the checks below treat as a
            // request for every section.
            var readableParameters = param as Dictionary<ParamType, List<int>>;
            bool error = false;

            #region Loads & Feeders
            // Loads go first because their outcome decides whether the other two sections are read
            // at all.
            IService readService = BaseDevice.Services.FindService("ICfgSectionContentLoadDefinition", null, true);
            if (readService != null)
            {
                if (readableParameters == null
                    || readableParameters.Any(item => item.Key == ParamType.Load))
                {

                    ICmdResult loadsResultBase = readService.ReadServiceForced(s_dev_name, param, true);
                    if (loadsResultBase.Success)
                    {
                        var measuringPoints = MapLoadsToMeasuringPoints(loadsResultBase);
                        cfgMeasuringPoints.Points.AddRange(measuringPoints);
                        cfgMeasuringPoints.Results.Add(MeasuringPointType.Load, CmdResult.RESULT_OK);
                    }
                    else
                    {
                        // Blocks the input and feeder reads below.
                        error = true;
                        log.Error("Unable to read the ICfgSectionContentLoadDefinition service");
                        cfgMeasuringPoints.Results.Add(MeasuringPointType.Load, CmdResult.RESULT_ERR_ACCESS);
                    }
                }
            }

            // Records an Input access error; it runs when the input read fails and also when
            // inputs are skipped after a failed load read.
            Action loadErrorFormater = () =>
            {
                log.Error("Unable to read the ICfgSectionContentLogicalIO service");
                cfgMeasuringPoints.Results.Add(MeasuringPointType.Input, CmdResult.RESULT_ERR_ACCESS);
            };

            Action feedersErrorFormater = () =>
            {
                log.Error("Unable to read the ICfgSectionContentIsomFeederDefinition service");
                cfgMeasuringPoints.Results.Add(MeasuringPointType.Feeder, CmdResult.RESULT_ERR_ACCESS);
            };

            if (!error)
            {
                readService = BaseDevice.Services.FindService("ICfgSectionContentLogicalIO", null, true);
                if (readService != null)
                {
                    if (readableParameters == null
                        || readableParameters.Any(item => item.Key == ParamType.Input))
                    {
                        var inputsResultBase = readService.ReadServiceForced(s_dev_name, param, true);
                        if (inputsResultBase.Success)
                        {
                            var measuringPoints = MapInputsToMeasuringPoints(inputsResultBase);
                            cfgMeasuringPoints.Points.AddRange(measuringPoints);
                            cfgMeasuringPoints.Results.Add(MeasuringPointType.Input, CmdResult.RESULT_OK);
                        }
                        else
                        {
                            loadErrorFormater();
                        }
                    }
                }

                // Feeders are read whatever the outcome of the input read was.
                readService = BaseDevice.Services.FindService("ICfgSectionContentIsomFeederDefinition", null, true);
                if (readService != null)
                {
                    if (readableParameters == null
                        || readableParameters.Any(item => item.Key == ParamType.Feeder))
                    {
                        var feedersResultBase = readService.ReadServiceForced(s_dev_name, param, true);
                        if (feedersResultBase.Success)
                        {
                            var measuringPoints = MapFeederToMeasuringPoints(feedersResultBase);
                            cfgMeasuringPoints.Points.AddRange(measuringPoints);
                            cfgMeasuringPoints.Results.Add(MeasuringPointType.Feeder, CmdResult.RESULT_OK);
                        }
                        else
                        {
                            feedersErrorFormater();
                        }
                    }
                }
            }
            else
            {
                // After a failed load read, Results holds both a Load and an Input access error,
                // and no Feeder entry is added.
                loadErrorFormater();
            }
            #endregion

            // Stores the merged value; the result is then built from GetServiceValue with the same
            // param.
            SetServiceValue(cfgMeasuringPoints, param);

            result = new CmdResultOK(s_dev_name, Cfg.ServiceName, GetServiceValue(param));
            log.Info($"Read ICfgMeasuringPoints service::Device={s_dev_name}::Result={result.Success}");
            return result;
        }

        /// <summary>
        /// Numbers loads by their position in LoadValues, using a counter captured by the Select,
        /// which ToList runs once in order: three loads give indices 0, 1 and 2.
        /// CreateLoadConfigurationValueToWrite relies on this by indexing LoadValues directly with
        /// Index.
        /// </summary>
        private static List<CMeasuringPoint> MapLoadsToMeasuringPoints(ICmdResult readResult)
        {
            List<CMeasuringPoint> measuringPoints = null;
            var value = readResult.Value as CSectionContentLoadDefinitionB30;

            int index = 0;

            measuringPoints = value.LoadValues.Select(load => new CMeasuringPoint
            {
                Type = MeasuringPointType.Load.ToString(),
                Index = index++,

                Name = load.LoadName,
                Localization = load.Localization,
                Fluid = load.Nature,
                Use = load.Usage,
                IsAvailable = load.IsEnabled
            }).ToList();
            return measuringPoints;
        }

        /// <summary>
        /// Turns only meter-mode inputs into points, so the indices can have gaps. A 4.0 section is
        /// tried first, and any other value is treated as a 1.0 section. Index is the device input
        /// index minus one: input 1 becomes point 0, and CreateReadWriteParameters adds the one
        /// back.
        /// </summary>
        private List<CMeasuringPoint> MapInputsToMeasuringPoints(ICmdResult readResult)
        {
            List<CMeasuringPoint> measuringPoints = null;

            var i40Section = readResult.Value as CSectionContentIOB30;

            #region iInsight 4.0
            if (i40Section != null)
            {
                measuringPoints =
                    i40Section.Inputs.OfType<CfgLogicalInput>()
                       .Where(input => input.Mode == LogicalIOMode.Meter)
                       .Select(input => new CMeasuringPoint
                       {
                           Type = MeasuringPointType.Input.ToString(),
                           Index = input.Index - 1,

                           Name = input.MultiFluidName,
                           Unit = input.Unit,
                           UnitScale = input.PulseMeterWeight,
                           Use = input.Usage,
                           Fluid = input.Nature,
                           IsAvailable = true
                       }).ToList();
            }
            #endregion iInsight 4.0
            #region iInsight 1.0
            else
            {
                // The 1.0 model takes its unit from PulseMeterUnit, cast to int.
                var i10Section = readResult.Value as CSectionContentIOIO10;
                measuringPoints =
                    i10Section.InputsList.OfType<CfgLogicalIO10Input>()
                       .Where(input => input.Mode == LogicalIOFunction.Meter)
                       .Select(input => new CMeasuringPoint
                       {
                           Type = MeasuringPointType.Input.ToString(),
                           Index = input.Index - 1,

                           Name = input.MultiFluidName,
                           Unit = (int)input.PulseMeterUnit,
                           UnitScale = input.PulseMeterWeight,
                           Use = input.Usage,
                           Fluid = input.Nature,
                           IsAvailable = true
                       }).ToList();
            #endregion iInsight 1.0
            }
            return measuringPoints;
        }

        /// <summary>
        /// Maps only the CFeederIsomDefinition entries of the feeder section. Feeder-mode entries
        /// become Feeder points and all others become Load points, each numbered by its own
        /// counter. For example, entries in modes Feeder, other, Feeder give Feeder 0, Load 0,
        /// Feeder 1. The feeder numbering matches the position used by
        /// CreateFeederConfigurationValueToWrite.
        /// </summary>
        private static List<CMeasuringPoint> MapFeederToMeasuringPoints(ICmdResult readResult)
        {
            List<CMeasuringPoint> measuringPoints = null;
            var value = readResult.Value as CSectionContentLoadDefinitionB30;
            int loadIndex = 0;
            int feederIndex = 0;
            measuringPoints = value.LoadValues.OfType<CFeederIsomDefinition>()
                              .Select(load => new CMeasuringPoint
                              {
                                  Type = load.FLMode == FeederLoadMode.Feeder ? MeasuringPointType.Feeder.ToString() : MeasuringPointType.Load.ToString(),
                                  Index = load.FLMode != FeederLoadMode.Feeder ? loadIndex++ : feederIndex++,

                                  Name = load.LoadName,
                                  Localization = load.Localization,
                                  Fluid = load.Nature,
                                  Use = load.Usage,
                                  IsAvailable = load.IsEnabled
                              }).ToList();
            return measuringPoints;
        }
        #endregion Read Service

        #region WriteService
        /// <summary>
        /// Points are written section by section, loads first. Input and feeder writes are
        /// attempted only when the load step succeeded. The returned result comes from reading the
        /// touched sections back, unless a write failed, in which case that write result is returned.
        /// </summary>
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg serviceCfg, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult result = null;
            // Built once and reused for the read-back, so only sections holding requested points
            // are read again; with no points the dictionary is empty and the read-back reads no
            // section.
            var readWriteParams = CreateReadWriteParameters(value);

            // This result decides whether the other sections are written. The first failed write
            // result is kept in writeResult and returned instead of the read-back.
            result = UpdateConfiguration(s_dev_name, value, readWriteParams, MeasuringPointType.Load, CreateLoadConfigurationValueToWrite);
            ICmdResult writeResult = result;

            if (result.Success)
            {
                // Inputs and feeders are both written whenever the load step succeeded, even when
                // the input write fails.
                writeResult = UpdateConfiguration(s_dev_name, value, readWriteParams, MeasuringPointType.Input, CreateInputConfigurationValueToWrite);
                ICmdResult feederWriteResult = UpdateConfiguration(s_dev_name, value, readWriteParams, MeasuringPointType.Feeder, CreateFeederConfigurationValueToWrite);
                // An input failure takes precedence over the feeder result; the feeder result is
                // kept only when the inputs succeeded.
                if (writeResult.Success)
                {
                    writeResult = feederWriteResult;
                }
            }

            result = ReadServiceForced(s_dev_name, readWriteParams);

            // Restore only the configuration of the measurng points which are changed.
            if (result.Success)
            {
                var measuringPointsToUpdate = value as CCfgMeasuringPoints;
                CCfgMeasuringPoints measuringPointsResult = result.Value as CCfgMeasuringPoints;
                // Keeps a read-back point only when a requested point has the same Index and Type,
                // so points read from the same sections but not requested are dropped.
                measuringPointsResult.Points = measuringPointsResult.Points.Where(point => measuringPointsToUpdate.Points.Any(pointToUpdate => pointToUpdate.Index == point.Index &&
                                                                                                                                                 pointToUpdate.Type == point.Type)).ToList();

            }

            if (!writeResult.Success)
            {
                result = writeResult;
            }

            return result;
        }

        /// <summary>
        /// Feeder and Input have their own services; every other type, Load included, maps to the
        /// load definition service.
        /// </summary>
        private string GetServiceToWrite(MeasuringPointType pointType)
        {
            string service;

            if (pointType == MeasuringPointType.Feeder)
            {
                service = "ICfgSectionContentIsomFeederDefinition";
            }
            else if (pointType == MeasuringPointType.Input)
            {
                service = "ICfgSectionContentLogicalIO";
            }
            else
            {
                service = "ICfgSectionContentLoadDefinition";
            }
            return service;
        }

        /// <summary>
        /// Runs one read-patch-write cycle for the points of pointType. With no such points it
        /// returns CmdResultOK without contacting the device, so a request touching one type does
        /// not fail on the others. The section is read with a null param, and the patched section
        /// object is written back whole. A missing service or a null builder result gives
        /// RESULT_ERR_EXCEPTION and a failed read gives RESULT_ERR_ACCESS; a failed write returns
        /// the section service's own result.
        /// </summary>
        private ICmdResult UpdateConfiguration(string s_dev_name, CValue value, object param,
                                    MeasuringPointType pointType,
                                    Func<string, ICmdResult, CValue, CValue> createConfigurationValue)
        {
            ICmdResult result;

            string serviceToWrite = GetServiceToWrite(pointType);

            var measuringPointsToUpdate = value as CCfgMeasuringPoints;
            // Points are selected by their Type string, the same ToString form the mapping methods
            // store.
            var measuringPoints = measuringPointsToUpdate != null ? measuringPointsToUpdate.Points.Where(item => item.Type == pointType.ToString()).ToList() : null;

            if (measuringPoints != null
                       && measuringPoints.Any())
            {
                var loadService = BaseDevice.Services.FindService(serviceToWrite, null, true);
                if (loadService != null)
                {
                    var readResult = loadService.ReadServiceForced(s_dev_name, null, true);
                    if (readResult.Success)
                    {
                        var valueToWrite = createConfigurationValue(s_dev_name, readResult, value);
                            
                        if (valueToWrite != null)
                        {
                            result = loadService.WriteServiceForced(s_dev_name, valueToWrite, null);
                        }
                        else
                        {
                            log.ErrorFormat("WriteServiceForced::Unable to create write value for the {0} service", serviceToWrite);
                            result = new CmdResult(s_dev_name, Cfg.ServiceName, CmdResult.RESULT_ERR_EXCEPTION, string.Format("Unable to create the data"));
                        }
                    }
                    else
                    {
                        log.ErrorFormat("WriteServiceForced::Unable to read the {0} service", serviceToWrite);
                        result = new CmdResult(s_dev_name, Cfg.ServiceName, CmdResult.RESULT_ERR_ACCESS, string.Format("Unable to read the data"));
                    }
                }
                else
                {
                    log.ErrorFormat("WriteServiceForced::Unable to find the {0} service", serviceToWrite);
                    result = new CmdResult(s_dev_name, Cfg.ServiceName, CmdResult.RESULT_ERR_EXCEPTION, string.Format("Unable to read the data"));
                }
            }
            else
            {
                result = new CmdResultOK(s_dev_name, Cfg.ServiceName);
            }

            return result;
        }

        /// <summary>
        /// Maps requested points to the indices the section services use: loads and feeders keep
        /// their Index, while inputs get Index + 1. For example, points Load 1, Input 0 and Input 2
        /// give {Load: [1], Input: [1, 3]}. A type with no points gets no key, which makes
        /// ReadServiceForced skip that section; duplicate indices are kept as given.
        /// </summary>
        protected static Dictionary<ParamType, List<int>> CreateReadWriteParameters(CValue value)
        {
            var readWriteParams = new Dictionary<ParamType, List<int>>();

            var measuringPointsToUpdate = value as CCfgMeasuringPoints;
            var measuringPoints = measuringPointsToUpdate != null ? measuringPointsToUpdate.Points.ToList() : null;

            if (measuringPoints != null
                && measuringPoints.Any())
            {
                var loads = measuringPoints.Where(item => item.Type == MeasuringPointType.Load.ToString())
                                           .Select(item => item.Index).ToList();
                if (loads.Any())
                {
                    readWriteParams.Add(ParamType.Load, loads);
                }

                var inputs = measuringPoints.Where(item => item.Type == MeasuringPointType.Input.ToString())
                                            .Select(item => item.Index + 1).ToList();
                if (inputs.Any())
                {
                    readWriteParams.Add(ParamType.Input, inputs);
                }

                var feeders = measuringPoints.Where(item => item.Type == MeasuringPointType.Feeder.ToString())
                                           .Select(item => item.Index).ToList();
                if (feeders.Any())
                {
                    readWriteParams.Add(ParamType.Feeder, feeders);
                }
            }

            return readWriteParams;
        }

        /// <summary>
        /// Patches the freshly read load section in place and returns it as the value to write.
        /// Points whose Index is at or beyond LoadValues.Count are skipped. An empty Name or a null
        /// Fluid or Use leaves the stored field as it was read, and Localization and IsAvailable
        /// are not written. A section of another type yields null, which UpdateConfiguration
        /// reports as an exception result.
        /// </summary>
        private CValue CreateLoadConfigurationValueToWrite(string s_dev_name, ICmdResult readResult, CValue value)
        {
            var measuringPointsToUpdate = value as CCfgMeasuringPoints;

            var loadSectionResult = readResult.Value as CSectionContentLoadDefinitionB30;
            if (loadSectionResult != null)
            {
                foreach (CMeasuringPoint pointToUpdate in measuringPointsToUpdate.Points.Where(item => item.Type == MeasuringPointType.Load.ToString() && item.Index < loadSectionResult.LoadValues.Count))
                {
                    // Update Load Value to write
                    if (!string.IsNullOrEmpty(pointToUpdate.Name))
                    {
                        loadSectionResult.LoadValues[pointToUpdate.Index].LoadName = pointToUpdate.Name;
                    }
                    if (pointToUpdate.Fluid != null)
                    {
                        loadSectionResult.LoadValues[pointToUpdate.Index].Nature = pointToUpdate.Fluid.Value;
                    }
                    if (pointToUpdate.Use != null)
                    {
                        loadSectionResult.LoadValues[pointToUpdate.Index].Usage = pointToUpdate.Use.Value;
                    }
                }
            }
            else
            {
                log.Error("CreateLoadConfigurationValueToWrite::The load content section is null");
            }

            return loadSectionResult;
        }

        /// <summary>
        /// Works the same way as the load writer, on the section read from the feeder service.
        /// Index is used as a position among the feeder entries of LoadValues.
        /// </summary>
        protected CValue CreateFeederConfigurationValueToWrite(string s_dev_name, ICmdResult readResult, CValue value)
        {
            var measuringPointsToUpdate = value as CCfgMeasuringPoints;
            var feederSectionResult = readResult.Value as CSectionContentLoadDefinitionB30;

            if (feederSectionResult != null)
            {
                // The list holds the same entry objects as LoadValues, so setting fields on them
                // changes the section that is returned and written. Index counts feeder-mode
                // entries only: with modes Load, Feeder, Feeder, point 1 is the third entry.
                var feeders = feederSectionResult.LoadValues.OfType<CFeederIsomDefinition>().Where(item => item.FLMode == FeederLoadMode.Feeder).ToList();
                foreach (CMeasuringPoint pointToUpdate in measuringPointsToUpdate.Points.Where(item => item.Type == MeasuringPointType.Feeder.ToString() && item.Index < feeders.Count))
                {
                    // Update Load Value to write
                    if (!string.IsNullOrEmpty(pointToUpdate.Name))
                    {
                        feeders[pointToUpdate.Index].LoadName = pointToUpdate.Name;
                    }
                    if (pointToUpdate.Fluid != null)
                    {
                        feeders[pointToUpdate.Index].Nature = pointToUpdate.Fluid.Value;
                    }
                    if (pointToUpdate.Use != null)
                    {
                        feeders[pointToUpdate.Index].Usage = pointToUpdate.Use.Value;
                    }
                }
            }
            else
            {
                log.Error("CreateFeederConfigurationValueToWrite::The feeder content section is null");
            }
            return feederSectionResult;
        }

        /// <summary>
        /// Patches the 4.0 input section in place. A 1.0 or other section gives null, so input
        /// writes for that model end in an exception result. Each point is matched to the device
        /// input whose Index equals the point Index + 1, whatever that input's mode. Name, Fluid,
        /// Use and UnitScale are written when set; Unit is not.
        /// </summary>
        private CValue CreateInputConfigurationValueToWrite(string s_dev_name, ICmdResult readResult, CValue value)
        {
            var measuringPointsToUpdate = value as CCfgMeasuringPoints;
            CfgLogicalInput inputResult;

            var i40Section = readResult.Value as CSectionContentIOB30;
            #region i40
            if (i40Section != null)
            {
                // Get the inputs of one kind : Meter|Max|..
                foreach (CMeasuringPoint pointToUpdate in measuringPointsToUpdate.Points.Where(item => item.Type == MeasuringPointType.Input.ToString()))
                {
                    // Point 0 matches device input 1, mirroring the minus one in
                    // MapInputsToMeasuringPoints.
                    inputResult = i40Section.Inputs.FirstOrDefault(input => input.Index == pointToUpdate.Index + 1) as CfgLogicalInput;
                    if (inputResult != null)
                    {
                        if (!string.IsNullOrEmpty(pointToUpdate.Name))
                        {
                            inputResult.MultiFluidName = pointToUpdate.Name;
                        }
                        if (pointToUpdate.Fluid != null)
                        {
                            inputResult.Nature = pointToUpdate.Fluid.Value;
                        }
                        if (pointToUpdate.Use != null)
                        {
                            inputResult.Usage = pointToUpdate.Use.Value;
                        }
                        if (pointToUpdate.UnitScale != null)
                        {
                            inputResult.PulseMeterWeight = pointToUpdate.UnitScale.Value;
                        }
                    }
                    else
                    {
                        log.ErrorFormat("CreateInputConfigurationValueToWrite::Invalid index::Index={0}", pointToUpdate.Index);
                        // Dropping the section means no input write is sent for this request, not
                        // even for points already patched.
                        i40Section = null;
                    }
                }
            }
            #endregion i40
            #region i10
            else
            {
                log.Error("CreateInputConfigurationValueToWrite::The load content section is null");
                i40Section = null;
            }
            #endregion i10

            return i40Section;
        }
        #endregion WriteService
    }
}
