/*
 * Converts device service results into EventPointValue objects, either alarms or EN50160-style
 * events. CreateEventPoint routes a single ServiceResult by its service name. CreateEventPoints
 * unpacks an alarm log into one alarm per entry, or a value list into one event per nested list.
 * Each mapper reads named properties from a CValueList, or fields of a CAlarmData, and sets id,
 * source and device through SetCommontEventProperties. It then derives times, cause, sub-cause,
 * status and details.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixvetia.Scheduler.MQTT.Message;
using log4net;
using Rennetix.Services;
using Rennetix.Protocol;
using Ixvetia.Framework.Extension;

namespace Rennetix.ServerItExchange.ServiceAlarmStatus
{
    internal class PayloadEventPointValueFactory
    {
        public static PayloadEventPointValueFactory Instance => s_singleton;
        private PayloadEventPointValueFactory()
        {

        }
        private ILog _loggger = LogManager.GetLogger(typeof(PayloadEventPointValueFactory));
        private static PayloadEventPointValueFactory s_singleton = new PayloadEventPointValueFactory();

        /// <summary>
        /// IsAlarm picks the mapper; MapEvent returns null when the result value is not a
        /// CValueList.
        /// </summary>
        internal EventPointValue CreateEventPoint(ServiceResult serviceResult, ActionConfigServiceServerItBase config)
        {
            EventPointValue result = null;

            if(IsAlarm(serviceResult))
            {
                result = MapAlarm(serviceResult, config);
            }
            else
            {
                result = MapEvent(serviceResult, config);
            }
            return result;
        }

        /// <summary>
        /// Returns an empty list when value is null or its Value is not the expected type. The
        /// service name must equal "IAlarmLogs" exactly to be read as an alarm log.
        /// </summary>
        internal List<EventPointValue> CreateEventPoints(string service, ICmdResult value, ActionConfigServiceServerItBase config)
        {
            List<EventPointValue> result = new List<EventPointValue>();

            if(value != null)
            {
                if(service == "IAlarmLogs")
                {
                    var alarmLogs = value.Value as CAlarmLogs;
                    if(alarmLogs != null)
                    {
                        result = alarmLogs.Alarms.Select(item => MapAlarm(item, config)).ToList();
                    }
                }
                else
                {
                    var valueCmd = value.Value as CValueList;
                    if(valueCmd != null)
                    {
                        var valueCmder = value.Value as CValueList;

                        // Only nested CValueList entries are used. Each is wrapped with the outer
                        // device and service names under the IEN50160EventsInProgressFrame service
                        // so that MapEvent can read it, and null results are dropped.
                        result = valueCmder?.ValueList.OfType<CValueList>().Select(item => {

                            ICmdResult cmdResult = new CmdResultOK(value.DeviceName, value.ServiceName) { Value = item };

                            ServiceResult serviceResult = new ServiceResult("IEN50160EventsInProgressFrame", cmdResult);
                            return MapEvent(serviceResult, config);

                        }).Where(item => item != null).ToList();
                    }
                }
            }

            return result;
        }

        #region Map

        private EventPointValue MapAlarm(ServiceResult serviceResult,ActionConfigServiceServerItBase config)
        {
            var properties = serviceResult?.Result.Value as CValueList;

            var result = new EventPointValue(true);

            var alarmStatus = properties.ConvertToEnum(AlarmProperties.AlarmStatus, default(AlarmStatus));

            string fullAlarmEventName = ServiceNameMapper.AlarmEventName(serviceResult.Service);

            int serviceIndex = serviceResult.Index;

            SetCommontEventProperties(result, fullAlarmEventName, serviceIndex, config);

            result.StartAt = properties.ConvertToLong(AlarmProperties.AlarmStartDate);

            // End Date
            result.EndAt = alarmStatus != AlarmStatus.AlarmAcquitted ? default(long?) : result.StartAt + properties.ConvertToLong(AlarmProperties.AlarmDuration) * 1000;

            result.Criticality = properties.ConvertToEnum(AlarmProperties.AlarmCriticality, B30Criticality.Low);

            // Cause is the last dot-separated segment of the event name, e.g. "x.y.z" gives "z".
            result.Cause = fullAlarmEventName.Split('.').LastOrDefault();

            result.SubCause = ConvertToSubCause(serviceResult, properties);

            // Only AlarmOut closes the alarm; every other status stays In_Progress.
            result.Status =
                alarmStatus == AlarmStatus.AlarmOut ? EventPointStatus.Closed : EventPointStatus.In_Progress;

            result.AckStatus = ConvertToAlarmPointAckStatus(properties, alarmStatus);

            // AckId is assigned only when present, otherwise keeping the value the EventPointValue
            // constructor gives it.
            var ackId = properties.ConvertToString(AlarmProperties.AlarmAckId);
            if(!ackId.IsNullOrEmpty())
            {
                result.AckId = ackId;
            }

            // For an isom alarm of type MeasuringCircuitDisconnected, an AlarmVarIndex of
            // serviceIndex - 1 (index 3 gives "2") is added to the caller's list before details
            // are built, so CreateAlarmDetails sees it.
            if(result.Cause == "isom" && properties.ConvertToEnum(AlarmProperties.AlarmType, InsulationAlarmType.SupplyVoltage) == InsulationAlarmType.MeasuringCircuitDisconnected )
            {
                if (properties.ValueList.Any())
                {
                    var propertyVar = new CValueAG("AlarmVarIndex", (serviceIndex - 1).ToString(), ServiceValueType.Numeric);
                    properties.ValueList.Add(propertyVar);
                }
            }

            var mapper = new SpecificDataLogBaseMapper();
            result.Details = mapper.CreateAlarmDetails(result, properties);

            return result;
        }


        private EventPointValue MapEvent(ServiceResult serviceResult, ActionConfigServiceServerItBase config)
        {
            var properties = serviceResult?.Result?.Value as CValueList;

            EventPointValue result = null;

            if(properties != null)
            {
                result = new EventPointValue(false);

                var status = properties.ConvertToEnum(EventProperties.Status, EN50160EventStatus.Gone);

                var eventType = properties.ConvertToEnum(EventProperties.Type, EN50160EventLogData.PhaseSagL1);

                // Transient events are named after the inrush service; all other types use the
                // EN50160 service name.
                var s = eventType == EN50160EventLogData.Transients ? 
                    ServiceNameMapper.AlarmEventName("IInrushEventsInProgressFrame") :
                    ServiceNameMapper.AlarmEventName("IEN50160EventsInProgressFrame") ;

                // A DeviceLine property overrides the service result's index in the event id.
                int serviceIndex = properties.ConvertToInt(EventProperties.DeviceLine)  ?? serviceResult.Index;
                SetCommontEventProperties(result, s, serviceIndex, config);

                result.StartAt = properties.ConvertToLong(EventProperties.StartDate);

                // EndAt is set only once the event is Gone.
                result.EndAt = status != EN50160EventStatus.Gone ? default(long?) : properties.ConvertToLong(EventProperties.EndDate);

                result.Cause = s.Split('.').LastOrDefault();
                result.SubCause = properties.ConvertToEnum(EventProperties.Type, EN50160EventLogData.PhaseSagL1).ToString();
                // A Gone status maps to Closed; every other status maps to In_Progress.
                result.Status = status == EN50160EventStatus.Gone ? EventPointStatus.Closed : EventPointStatus.In_Progress;

                var mapper = new SpecificDataLogBaseMapper();
                result.Details = mapper.CreateEventDetails(result, properties);
            }
            else
            {
                _loggger.Error($"Empty result list for event::DeviceId={config.DeviceId}");
            }

            return result;
        }

        /// <summary>
        /// Maps one alarm log entry. The index comes from AlarmTableIndex, Status is always
        /// In_Progress, AckStatus is null, and EndAt comes from EndDate.
        /// </summary>
        private EventPointValue MapAlarm(CAlarmData alarmData, ActionConfigServiceServerItBase config)
        {
            var result = new EventPointValue(true);

            // The service name found from AlarmCause drives both the event name and the sub-cause
            // choice.
            var serviceName = ServiceNameMapper.FindServiceName(alarmData.AlarmCause);

            string fullAlarmEventName = ServiceNameMapper.AlarmEventName(serviceName);

            SetCommontEventProperties(result, fullAlarmEventName, alarmData.AlarmTableIndex, config);

            result.StartAt = alarmData.StartDate.ToUnixTimestamp();

            // End Date
            result.EndAt = alarmData.EndDate.ToUnixTimestamp();

            result.Criticality = alarmData.Criticality;

            result.Cause = fullAlarmEventName.Split('.').LastOrDefault();

            result.SubCause = ConvertToSubCause(alarmData, serviceName);

            result.Status = EventPointStatus.In_Progress;

            result.AckStatus = default(AlarmPointAckStatus?);

            

            var mapper = new SpecificDataLogBaseMapper();
            result.Details = mapper.CreateAlarmLogDetails(alarmData.SpecificData);

            return result;
        }
        #endregion

        #region Convert

        /// <summary>
        /// System alarms use the cause type, insulation alarms use the alarm type from their
        /// specific data, and all others use the alarm cause name.
        /// </summary>
        private static string ConvertToSubCause(CAlarmData alarmData, string serviceName)
        {
            string result;

            if(serviceName == "ISystemAlarmCurrentStatusFrame")
            {
                result = alarmData.SystemAlarmCauseType.ToString();
            }
            else if(serviceName == "IALMIsomCurrentStatusFrame")
            {
                var specificData = alarmData.SpecificData as CInsulationAlarmSpecificData;

                result = specificData.AlarmType.ToString();

            }else
            {
                result = alarmData.AlarmCause.ToString();
            }

            return result;
        }

        private static string ConvertToSubCause(ServiceResult serviceResult,CValueList properties)
        {
            string result;
            if (serviceResult.Service == "ISystemAlarmCurrentStatusFrame")
            {
                result = properties.ConvertToEnum(AlarmProperties.AlarmType, SystemAlarmType.SystemAlarmInjection).ToString();
            }
            else if (serviceResult.Service == "IALMIsomCurrentStatusFrame")
            {
                result = properties.ConvertToEnum(AlarmProperties.AlarmType, InsulationAlarmType.SupplyVoltage).ToString();

            }
            else
            {
                 var type = properties.ConvertToEnum(AlarmProperties.AlarmCause, AlarmLogType.Device);

                 // A Transient cause maps to the Transients event name, RVCInformation to the
                 // event's Type property, and any other cause to its own name.
                 result = type == AlarmLogType.Transient ? EN50160EventLogData.Transients.ToString() : 
                         type == AlarmLogType.RVCInformation ? properties.ConvertToEnum(EventProperties.Type, EN50160EventLogData.PhaseSagL1).ToString() :
                         type.ToString() ;
            }

            return result;
        }

        /// <summary>
        /// An acquitted or memory alarm becomes AlteredAcquittedAlarm when an AlarmAckId is
        /// present, else AcquittedAlarm. AlarmOut with an ack id becomes GoneAndAlteredAlarm.
        /// Everything else, including AlarmOut without an ack id, stays ToAcquit.
        /// </summary>
        private AlarmPointAckStatus ConvertToAlarmPointAckStatus(CValueList properties, AlarmStatus status)
        {
            var result = AlarmPointAckStatus.ToAcquit;
            bool isAltered = !properties.ConvertToString(AlarmProperties.AlarmAckId).IsNullOrEmpty();

            if (status == AlarmStatus.AlarmAcquitted || status == AlarmStatus.MemoryAlarm)
            {
                result = isAltered ? AlarmPointAckStatus.AlteredAcquittedAlarm : AlarmPointAckStatus.AcquittedAlarm;
            }

            if((status == AlarmStatus.AlarmOut) & isAltered)
            {
                    result = AlarmPointAckStatus.GoneAndAlteredAlarm;
            }
            return result;
        }
        #endregion

        /// <summary>
        /// E.g. name "x.y" and index 2 give the id "ras.x.y.2".
        /// </summary>
        private void SetCommontEventProperties(EventPointValue result, string fullAlarmEventName,int serviceIndex, ActionConfigServiceServerItBase config)
        {
                result.EventPointId = $"ras.{fullAlarmEventName}.{serviceIndex}";
                result.Source = "device";
                result.SourceId = config.DeviceId;
        }

        /// <summary>
        /// Matches "alarm" anywhere regardless of case, or a case-sensitive "IALM" prefix;
        /// "IEN50160EventsInProgressFrame" matches neither and maps as an event.
        /// </summary>
        private bool IsAlarm(ServiceResult serviceResult)
        {
            return serviceResult.Service.ToLowerInvariant().Contains("alarm") ||
                   serviceResult.Service.StartsWith("IALM");
        }
}
}
