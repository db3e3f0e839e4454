/*
 * Turns a service reading into a data point value for MQTT publishing. Callers reach Convert
 * through the shared Instance. When the reading carries a nonzero ErrorCode, Convert builds a
 * value whose quality reflects that error. Otherwise it casts the payload to dynamic, so the
 * CreateDataPointValue overload is chosen at run time from the payload's actual type. Scalar
 * payloads become a single DataPointValue holding text, while lists, tariffs, harmonics, impulse
 * meters and analog inputs become a DataPointValues holding child values. Any exception raised
 * during conversion is logged, and a bare value carrying only the reading's Type is returned
 * instead.
 */
using log4net;
using Ixvetia.Framework.Extension;
using Ixvetia.Framework.MQTT;
using Ixvetia.RemoteReading.Dto;
using Ixvetia.RemoteReading.MQTT.Message;
using Ixvetia.RemoteReading.ServiceMQTT.Model;
using Rennetix.Services;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ixvetia.RemoteReading.ServiceMQTT.Controllers
{
    internal class ValueToDataPointConverter
    {

        /***
         * Static fields
         * ***/
        static ILog _logger = LogManager.GetLogger(typeof(ValueToDataPointConverter));
        /// <summary>
        /// The converter keeps no per-call state, so this one eagerly created instance is shared by
        /// every caller of Instance.
        /// </summary>
        static ValueToDataPointConverter _instance = new ValueToDataPointConverter();

        public static ValueToDataPointConverter Instance
        {
            get { return _instance; }
        }

        /***
         * Public methods
         * ***/
        internal BaseDataPointValue Convert(ServiceValueDto serviceValue)
        {
            // This is the fallback result, returned unchanged when either branch below throws; it
            // carries only the Type as its id.
            BaseDataPointValue dataPointValue = new DataPointValue(serviceValue.Type);
            try
            {
                // A zero ErrorCode means the payload is usable. The dynamic cast defers overload
                // resolution to run time, so a payload type that matches no overload throws here
                // and is caught below.
                if (serviceValue.ErrorCode == 0)
                    dataPointValue = CreateDataPointValue(serviceValue.Type, (dynamic)serviceValue.Value);
                else
                {
                    // On error the payload Value is ignored and only the code and info are used.
                    dataPointValue = CreateDataPointValue(serviceValue.Type, serviceValue.ErrorCode, serviceValue.ErrorInfo);
                }
            }
            catch (Exception ex)
            {
                // The exception is only logged and not rethrown, so the caller still receives the
                // fallback value built above.
                _logger.Error($"Unable to convert the value '{ serviceValue.Type}'", ex);
            }

            return dataPointValue;
        }

        /***
         * Private methods
         * ***/
        private BaseDataPointValue CreateDataPointValue(string dataPointId, int errorCode, string errorInfo)
        {
            // No reading date exists on the error path, so the value is stamped with the current
            // UTC time.
            DataPointValue value = new DataPointValue(dataPointId, DateTime.UtcNow);
            // Translates the service error code into an OPC quality code, so consumers can tell
            // failure kinds apart without reading the logs.
            switch (errorCode)
            {
                case (int)OemResult.ER_NOK_COM:
                    value.Quality = (int)OPC_QUALITY.BadCommunicationFailure;
                    _logger.WarnFormat("Impossbile to read service: {0} => communication error", dataPointId);
                    break;
                case (int)OemResult.ER_NOK_ERROR:
                    value.Quality = (int)OPC_QUALITY.BadConfigurationError;
                    _logger.WarnFormat("Impossbile to read service: {0} => configuration error", dataPointId);
                    break;
                case (int)OemResult.ER_NOK_NO_DATA_ACTIVE:
                    // This case sets a literal quality number rather than an OPC_QUALITY member.
                    value.Quality = 28;
                    _logger.WarnFormat("Impossbile to read service: {0} => data inactive error", dataPointId);
                    break;
                default:
                    // Any code not listed above falls here, and the raw code is written to the
                    // log.
                    value.Quality = (int)OPC_QUALITY.BadNonSpecific;
                    _logger.WarnFormat("Impossbile to read service: {0} => error code: {1}", dataPointId, errorCode);
                    break;

            }
            return value;
        }

        private BaseDataPointValue CreateDataPointValue(string dataPointId, CValue data)
        {
            // The reading's own update date and default unit are passed through, and the value is
            // copied as is.
            DataPointValue value = new DataPointValue(dataPointId, data.LastUpdateDate, data.DefaultUnit)
            {
                Value = data.Value
            };

            return value;
        }

        private BaseDataPointValue CreateDataPointValue(string dataPointId, CLoadType data)
        {
            // The load type enum is stored as its integer text; for example, a member whose
            // underlying value is 2 becomes "2".
            DataPointValue value = new DataPointValue(dataPointId, data.LastUpdateDate, data.DefaultUnit)
            {
                Value = ((int)data.LoadType).ToString()
            };

            return value;
        }

        private BaseDataPointValue CreateDataPointValue(string dataPointId, CStatusBreakerState data)
        {
            // The raw value is first converted to StatusBreakerState by ToEnum, and then stored as
            // the integer text of that member.
            DataPointValue value = new DataPointValue(dataPointId, data.LastUpdateDate, data.DefaultUnit)
            {
                Value = ((int)data.Value.ToEnum<StatusBreakerState>()).ToString()
            };

            return value;
        }

        private BaseDataPointValue CreateDataPointValue(string dataPointId, CPhaseRotation data)
        {
            // Follows the same enum-to-integer-text pattern as the breaker state, using
            // PhaseRotation.
            DataPointValue value = new DataPointValue(dataPointId, data.LastUpdateDate, data.DefaultUnit)
            {
                Value = ((int)data.Value.ToEnum<PhaseRotation>()).ToString()
            };

            return value;
        }

        private BaseDataPointValue CreateDataPointValue(string dataPointId, CNetworkType data)
        {
            // Follows the same enum-to-integer-text pattern, using NetworkB30Type.
            DataPointValue value = new DataPointValue(dataPointId, data.LastUpdateDate, data.DefaultUnit)
            {
                Value = ((int)data.Value.ToEnum<NetworkB30Type>()).ToString()
            };

            return value;
        }

        private BaseDataPointValue CreateDataPointValue(string dataPointId, CHarmonicRanks value)
        {
            // Each harmonic rank entry becomes one child whose Id is the rank key and whose unit
            // is "%". All children are marked Good with scale 1 and share the parent's update date
            // as a Unix timestamp.
            var dataPointValue = new DataPointValues(dataPointId, value.LastUpdateDate, value.DefaultUnit)
            {
                Value = value.HarmonicsInPercent.CustomDictItem.Select(item =>
                {
                    var harmonicValue = new DataPointValue
                    {
                        Id = item.Key.ToString(),
                        Value = item.Value.ToString(),
                        Unit = "%",
                        Quality = (int)OPC_QUALITY.Good,
                        Scale = 1,
                        At = value.LastUpdateDate.ToUnixTimestamp()
                    };

                    return harmonicValue;
                }).ToList<BaseDataPointValue>()
            };

            return dataPointValue;
        }

        private BaseDataPointValue CreateDataPointValue(string dataPointId, CDateTime data)
        {
            DataPointValue value;
            // With a date present, that date serves both as the reading time and, converted to a
            // Unix timestamp, as the value text.
            if (data.DateTimeValue != null)
            {
                value = new DataPointValue(dataPointId, data.DateTimeValue.Value, data.DefaultUnit)
                {
                    Value = data.DateTimeValue.Value.ToUnixTimestamp().ToString(),
                    Quality = (int)OPC_QUALITY.Good
                };
            }
            else
            {
                // Without a date, only the id is set, and no explicit quality is given.
                value = new DataPointValue(dataPointId);
            }

            return value;
        }

        private BaseDataPointValue CreateDataPointValue(string dataPointId, CEnergyByTariff data)
        {
            DataPointValues value;
            // A null TariffList yields an empty value with BadNonSpecific quality. An empty but
            // non-null list yields Good quality with no children.
            if (data.TariffList != null)
            {
                value = new DataPointValues(dataPointId, data.LastUpdateDate, data.DefaultUnit) { Value = new List<BaseDataPointValue>() };

                foreach (var tariff in data.TariffList)
                {
                    _logger.Info($"EnergyTarif[dataPointId: {dataPointId}, value: {tariff.Value.ToString()}, unit: {tariff.DefaultUnit}]:");
                    // Each tariff child reuses the parent id and sets no timestamp of its own, so
                    // children are told apart only by their position in the list.
                    value.Value.Add(
                        new DataPointValue(dataPointId)
                        {
                            Unit = tariff.DefaultUnit,
                            Value = tariff.Value
                        }
                    );
                }
                value.Quality = (int)OPC_QUALITY.Good;
            }
            else
            {
                _logger.Warn($"TariffList is null");
                value = new DataPointValues(dataPointId) { Quality = (int)OPC_QUALITY.BadNonSpecific };
            }

            return value;
        }

        private BaseDataPointValue CreateDataPointValue(string dataPointId, CTariffInProgress data)
        {
            var value = new DataPointValue(dataPointId);
            // "is object" is true for any non-null reference, so it works as a null check here.
            if (data is object)
            {
                // Only the current tariff number is published; the rest of the object is dropped.
                value.Value = data.CurrentTariffNumber.ToString();
                value.Quality = (int)OPC_QUALITY.Good;
            }
            else
            {
                _logger.Warn($"Tariff in progess is null!");
                value.Quality = (int)OPC_QUALITY.BadNonSpecific;
            }

            return value;
        }

        private BaseDataPointValue CreateDataPointValue(string dataPointId, CString data)
        {
            DataPointValue value = new DataPointValue(dataPointId, data.LastUpdateDate, data.DefaultUnit)
            {
                Value = data.Value
            };

            return value;
        }

        private BaseDataPointValue CreateDataPointValue(string dataPointId, CTimeCounter data)
        {
            // Elapsed time is published as total seconds; for example, 90 minutes becomes "5400".
            DataPointValue value = new DataPointValue(dataPointId, data.LastUpdateDate, data.DefaultUnit)
            {
                Value = data.TimeSpanValue.Value.TotalSeconds.ToString()
            };

            return value;
        }

        private BaseDataPointValue CreateDataPointValue(string dataPointId, CValueList value)
        {
            DataPointValues dataPointValue = new DataPointValues(dataPointId, value.LastUpdateDate, value.DefaultUnit);
            // A missing ValueList marks the whole value BadCommunicationFailure, unlike the
            // tariff, meter and analog cases, which use BadNonSpecific.
            if ((value is object) && (value.ValueList != null) )
            {
                dataPointValue.Value = value.ValueList.Select(item =>
                {
                    // Each child takes its id, unit and timestamp from its own item rather than
                    // from the parent.
                    var itemValue = new DataPointValue
                    {
                        Id = item.ServiceName,
                        Value = item.Value,
                        Unit = item.DefaultUnit,
                        Quality = (int)OPC_QUALITY.Good,
                        Scale = 1,
                        At = item.LastUpdateDate.ToUnixTimestamp()
                    };

                    return itemValue;
                }).ToList<BaseDataPointValue>();
            }
            else
            {
                dataPointValue.Quality = (int)OPC_QUALITY.BadCommunicationFailure;
            }

            return dataPointValue;
        }

        private BaseDataPointValue CreateDataPointValue(string dataPointId, CStates data)
        {
            // The whole states object is serialized to JSON, so consumers must parse the value
            // text.
            DataPointValue value = new DataPointValue(dataPointId, data.LastUpdateDate, data.DefaultUnit)
            {
                Value = JsonSerializer.SerializeObject(data)
            };

            return value;
        }

        private BaseDataPointValue CreateDataPointValue(string dataPointId, CMultiFluidsAvailable data)
        {
            // Like the states case, the full object is published as its JSON text.
            DataPointValue value = new DataPointValue(dataPointId, data.LastUpdateDate, data.DefaultUnit)
            {
                Value = JsonSerializer.SerializeObject(data)
            };
            return value;
        }

        private BaseDataPointValue CreateDataPointValue(string dataPointId, CImpulseMeters data)
        {
            // The parent is built with the reading date up front. It is replaced with a bare value
            // if Meters turns out to be null.
            DataPointValues value = new DataPointValues(dataPointId, data.LastUpdateDate, data.DefaultUnit);
            if (data.Meters != null)
            {
                value.Value = new List<BaseDataPointValue>();

                foreach (var meter in data.Meters)
                {
                    _logger.Info($"ImpulseMeter[dataPointId: {dataPointId}, value: {meter.MeterValue.ToString()}, unit: {meter.Unit}, enable: {meter.Enable} ]:");
                    // Each meter becomes a child that keeps the meter's own Index, its full JSON
                    // and the parent's update date. The Id stays the parent id for every child.
                    value.Value.Add(
                        new DataPointValue(dataPointId)
                        {
                            Index = meter.Index,
                            Id = dataPointId,
                            Unit = meter.Unit,
                            Value = JsonSerializer.SerializeObject(meter),
                            At = data.LastUpdateDate.ToUnixTimestamp()
                        }
                    );
                }
                value.Quality = (int)OPC_QUALITY.Good;
            }
            else
            {
                _logger.Warn($"Impulse meter is null");
                // The replacement value carries no timestamp or unit, only the id and a bad
                // quality.
                value = new DataPointValues(dataPointId) { Quality = (int)OPC_QUALITY.BadNonSpecific };
            }
            return value;
        }

        private BaseDataPointValue CreateDataPointValue(string dataPointId, CSectionContentAnalogicalInputsECI data)
        {
            DataPointValues value = new DataPointValues(dataPointId, data.LastUpdateDate, data.DefaultUnit);
            if (data.AnaLogicInputs != null)
            {
                value.Value = new List<BaseDataPointValue>();

                foreach (var input in data.AnaLogicInputs)
                {
                    _logger.Info($"AnalogicInput[dataPointId: {dataPointId}, value: {input.AbsoluteValue.ToString()}, unit: {input.Unit} ]:");
                    value.Value.Add(
                        new DataPointValue(dataPointId)
                        {
                            Index = data.AnaLogicInputs.IndexOf(input),
                            Id = dataPointId,
                            Unit = ((int)input.Unit).ToString(),
                            Value = JsonSerializer.SerializeObject(input),
                            At = data.LastUpdateDate.ToUnixTimestamp()
                        }
                    );
                }
                value.Quality = (int)OPC_QUALITY.Good;
            }
            else
            {
                _logger.Warn($"Analog input is null");
                // As in the meter case, a null input list replaces the parent with a bare value of
                // bad quality.
                value = new DataPointValues(dataPointId) { Quality = (int)OPC_QUALITY.BadNonSpecific };
            }
            return value;
        }
    }
}
