/*
 * Turns a DataPointConfiguration into an energy server Variable, either as a new object or by
 * overwriting an existing one. Create picks the Variable subtype from the data point type. Map
 * then fills identity fields, fluid, use and type, and builds the value provider last. All lookups
 * read one dictionary that is loaded once from VariableMapper.json and shared statically with the
 * ServiceMapper built from its indexed services list.
 */
using log4net;
using Ixvetia.EnergyServer.CEP.Core;
using Ixvetia.EnergyServer.Framework;
using Ixvetia.EnergyServer.Infrastructure;
using Ixvetia.EnergyServer.Model;
using Ixvetia.Framework.Extension;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ixvetia.DataLogger.ServiceMQTT.Mapping
{
    internal class DataMapper : IMapToNew<Model.DataPointConfiguration, EnergyServer.Model.Variable>,
                                IMapToExisting<Model.DataPointConfiguration, EnergyServer.Model.Variable>
    {
        private static ILog _logger = LogManager.GetLogger(typeof(DataMapper));

        /// <summary>
        /// Sections of VariableMapper.json by name; the code reads services, use, fluid and
        /// fluidElec, and an absent section or key throws KeyNotFoundException from the indexer.
        /// </summary>
        private static Dictionary<string, Dictionary<string, string>> _propertyMapper;

        private static ServiceMapper _serviceMapper;

        public DataMapper()
        {
            // Both statics are filled by the first instance only and reused by every later one, so
            // the JSON is read once per process.
            if (_propertyMapper == null)
            {
                var serializer = new Serializer();
                _propertyMapper = serializer.DeserializeWithJsonSerializer<Dictionary<string, Dictionary<string,string>>>("VariableMapper.json");
            }

            if (_serviceMapper == null)
            {
                _serviceMapper = new ServiceMapper(_propertyMapper["services"]["indexed"]);
            }
        }

        public Variable Map(Model.DataPointConfiguration source)
        {
            Variable result = null;

            if (source != null)
            {
                result = Create(source);

                Map(source, result);
            }

            return result;
        }

        /// <summary>
        /// Order matters: MapType starts from target.Type as it is before this call, and
        /// MapValueProvider reads the target's previous ValueProvider before replacing it, which is
        /// how an update keeps the old polling time.
        /// </summary>
        public void Map(Model.DataPointConfiguration source, Variable target)
        {
            target.Id = source.DataPointId;
            target.Key = source.DataPointId;
            target.Disabled = source.Disconnected;
            target.Name = source.Description;
            target.ShortLabel = source.DataPointName;

            target.Fluid = MapFluid(source);
            target.Unit = source.Unit;
            target.Use = MapUse(source);
            target.Type = MapType(source, target);

            target.ValueProvider = MapValueProvider(source, target);
        }

        private Variable Create(Model.DataPointConfiguration dataPointConfiguration)
        {
            Variable result;

            // Index points become meters unless their name is in the load curve list; those fall
            // to the last branch and become measures, like every type not listed here.
            if (dataPointConfiguration.DataPointType == Model.DataPointType.Index && IsLoadCurveDataPointName(dataPointConfiguration.DataPointName) == false)
            {
                result = new VariableMeter();
            }
            else if (dataPointConfiguration.DataPointType == Model.DataPointType.Alarm)
            {
                result = new VariableAlarm();
            }
            else if (dataPointConfiguration.DataPointType == Model.DataPointType.State)
            {
                result = new VariableDigital();
            }
            else
            {
                result = new VariableMeasure();
            }

            return result;
        }

        private MeasuringPointRas MapValueProvider(Model.DataPointConfiguration source, Variable target)
        {
            int propertyIndex = 0;
            // A Modbus protocol block selects the Modbus generic subtype, which receives function,
            // data type and address further down.
            var result = source.SpecificProtocolConfiguration == null ? new MeasuringPointRas() : new MeasuringPointRasModbusGeneric();
            // Only the first recipient flagged DataLogger counts; a null list or no match leaves
            // this null.
            var recipiantConfiguration = source.Recipiants?.FirstOrDefault(item => item.Recipiant == Model.RecipiantsFlags.DataLogger);
            
            result.IdDevice = source.DeviceId;
            result.Service = source.DataPointName;
            result.ServiceFullName = _serviceMapper.Map(source.DataPointName, source.MeasuringPointIndex);
            result.IdService = MapServiceId(result.ServiceFullName, out propertyIndex);
            // Polling falls back in order: the recipient's value in seconds, then the time on the
            // target's previous provider, then zero; for example Polling 600 gives ten minutes.
            result.PoolingHistoricalTime = recipiantConfiguration != null ? TimeSpan.FromSeconds(recipiantConfiguration.Polling) : target?.ValueProvider != null
                                                                                                       ? target.ValueProvider.PoolingHistoricalTime
                                                                                                       : TimeSpan.FromSeconds(0);

            result.TreatBehavior = TreatBehavior.Historical;

            result.UnitMultiplier = source.UnitScale;
            // A name-derived index wins: propertyIndex 2 gives Index 2, while propertyIndex 0 with
            // MeasuringPointIndex 5 gives 5; Load always keeps the configured index.
            result.Index = propertyIndex != 0 ? propertyIndex : source.MeasuringPointIndex;
            result.Load = source.MeasuringPointIndex;

            // A point counts as indexed when its Index is nonzero or its name starts with any
            // entry of the comma-separated services/indexed list.
            var isIndexedService = result.Index != 0 || _propertyMapper["services"]["indexed"].Split(',').Any(serviceName => source.DataPointName.StartsWith(serviceName));
            if (isIndexedService)
            {
                result.Attributes |= MeasuringPointRas.MeasuringPointsAttributes.IsIndexed;
            }

            // The two attribute flags exclude each other, and an INetwork point that is not
            // indexed gets neither.
            if (source.DataPointName.StartsWith("INetwork") == false && isIndexedService == false)
            {
                result.Attributes |= MeasuringPointRas.MeasuringPointsAttributes.IsLoadSpecific;
            }

            var ras = result as MeasuringPointRasModbusGeneric;
            if (ras != null)
            {
                ras.Function = source.SpecificProtocolConfiguration.FuntionCode;
                ras.DataType = source.SpecificProtocolConfiguration.DataType;
                ras.Address = source.SpecificProtocolConfiguration.DataStartAddress;
            }

            return result;
        }

        /// <summary>
        /// Only an ANA type is refined, to TEMP for names in services/temperatur, else to LC for
        /// load curve names; both tests are substring searches in the raw configured string, so any
        /// name found inside that text matches.
        /// </summary>
        private string MapType(Model.DataPointConfiguration source, Variable target)
        {
            string result = target.Type;

            if (target.Type == VariableType.ANA.ToString())
            {
                if (_propertyMapper["services"]["temperatur"].Contains(source.DataPointName))
                {
                    result = VariableType.TEMP.ToString();
                }
                else if (IsLoadCurveDataPointName(source.DataPointName))
                {
                    result = VariableType.LC.ToString();
                }
            }

            return result;
        }

        private bool IsLoadCurveDataPointName(string dataPointName)
        {
            return _propertyMapper["services"]["loadCurve"].Contains(dataPointName);
        }

        /// <summary>
        /// Translates the numeric Use through the use section; an unknown value falls back to the
        /// entry under key 19 and is logged as an error, not thrown.
        /// </summary>
        private string MapUse(Model.DataPointConfiguration source)
        {
            string result;
            string fluidKeySmallestNumber = "19";
            string key = source.Use.ToString();

            if (_propertyMapper["use"].ContainsKey(key))
            {
                result = _propertyMapper["use"][key];
            }
            else
            {
                result = _propertyMapper["use"][fluidKeySmallestNumber];
                _logger.ErrorFormat("Unable to map the Use::DataPoint={0}::Use={1}", source.DataPointName, key);
            }

            return result;
        }

        /// <summary>
        /// Translates the numeric Fluid through the fluid section; an unknown value falls back to
        /// the entry under key 6 and is logged.
        /// </summary>
        private string MapFluid(Model.DataPointConfiguration source)
        {
            string result;
            string electricFluidKey = "6";
            string defaultFluidKey = "0";

            string key = source.Fluid.ToString();

            if (_propertyMapper["fluid"].ContainsKey(key))
            {
                result = _propertyMapper["fluid"][key];

                // When the match equals the default entry under key 0, fluidElec is searched for a
                // refinement: IImpulseMeters points are matched by unit, others by name, against
                // each entry's comma-separated values.
                if (result == _propertyMapper["fluid"][defaultFluidKey])
                {
                    var fluidElectdIndex = source.DataPointName == "IImpulseMeters" ? _propertyMapper["fluidElec"].FirstOrDefault(item => item.Value.Split(',').Any(value => value.Contains(source.Unit))) 
                                                                                    : _propertyMapper["fluidElec"].FirstOrDefault(item => item.Value.Split(',').Any(value => value.Contains(source.DataPointName)));

                    // The result then becomes the fluidElec key, not its value; with no match
                    // FirstOrDefault yields a default pair whose Key is null, so the default fluid
                    // is kept.
                    result = fluidElectdIndex.Key.IsNullOrEmpty() == false ? fluidElectdIndex.Key : result;
                }
            }
            else
            {
                result = _propertyMapper["fluid"][electricFluidKey];
                _logger.ErrorFormat("Unable to map the Fluid::DataPoint={0}::FLuid={1}", source.DataPointName, key);
            }

            return result;
        }

        /// <summary>
        /// Resolves the RAS service id, 0 meaning not found. If the full name is unknown and
        /// TrimEndDigits changes it, the shorter name is tried; on success the part returned by
        /// Right is parsed into serviceIndex, which stays 0 if parsing fails.
        /// </summary>
        private static int MapServiceId(string serviceName, out int serviceIndex)
        {
            var result = 0;
            serviceIndex = 0;

            result = ServiceIdDictionary.GetInstance().GetIdFromName(serviceName);
            if (result == 0)
            {
                var serviceRootName = serviceName.TrimEndDigits();
                if (serviceRootName != serviceName)
                {
                    result = ServiceIdDictionary.GetInstance().GetIdFromName(serviceRootName);
                    if (result != 0)
                    {
                        var index = serviceName.Right(serviceRootName);
                        int.TryParse(index, out serviceIndex);
                    }
                }

                if (result == 0)
                {
                    EnergyServerLogger.Instance.Error(LogSubjects.Data, $"Unable to find the RAS service identifier for the data '{serviceName}'", _logger);
                }
            }

            return result;
        }
    }
}
