/*
 * Collects the alarms and events a device reports through a concentrator service interface and
 * publishes only what changed since the last successful run. InjectData reads the device's
 * maintenance status flags. It compares each per-category ushort array and both log counters
 * against the state kept as JSON in the first configuration element. It then reads only the
 * changed in-progress frames and the new log pages. The readings become event points, which are
 * filtered against each other, given alarm names and published. The new state, including the last
 * log keys, is written back only when publishing returns true, so a failed or skipped publication
 * makes the next run see the same differences again.
 */
using log4net;
using Rennetix.ConcentratorWCFSvc;
using Rennetix.Services;
using Ixvetia.Framework.Extension;
using Ixvetia.Scheduler.MQTT.Message;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Rennetix.ServerItExchange.ServiceAlarmStatus
{
    public class ServerItServiceAlarmStatus : ServerItServiceBase
    {
        #region Attributes

        /// <summary>
        /// Logger
        /// </summary>
        private static readonly ILog s_logger = LogManager.GetLogger(typeof(ServerItServiceAlarmStatus));

        private ILog _loggger = LogManager.GetLogger(typeof(ServerItServiceAlarmStatus));

        /// <summary>
        /// Table containing all the alarms and events summaries.
        /// First parameter is a <see cref="MaintenanceStatusFlags"/> field returning the table of ushort representing the alams and event summary
        /// Second parameter is the service name necessary to get back the list of the alarms and events in progress
        /// </summary>
        private Dictionary<Func<MaintenanceStatusFlags, ushort[]>, string> _alarmAndEventTables =
            new Dictionary<Func<MaintenanceStatusFlags, ushort[]>, string>()
            {
                { item => item.ProtectionAlarms, "IBooleanAlarmCurrentStatusFrame" },
                { item => item.AnalogAlarms, "IAnalogAlarmCurrentStatusFrame" },
                { item => item.CombinationAlarms, "ICombinationAlarmCurrentStatusFrame" },
                { item => item.InrushEvents, "IInrushAlarmCurrentStatusFrame" },
                { item => item.LogicalAlarms, "ILogicalAlarmCurrentStatusFrame" },
                { item => item.QualityAlarms, "IEN50160AlarmCurrentStatusFrame" },
                { item => item.SystemAlarms, "ISystemAlarmCurrentStatusFrame" },
                { item => item.QualityEvents, "IEN50160EventsInProgressFrame" },
                { item => item.InrushEvents, "IInrushEventsInProgressFrame" },
                { item => item.CustomAlarms, "IALMTransformerTemperatureStatusFrame" },
                { item => item.IsomAlarms, "IALMIsomCurrentStatusFrame"},
                { item => item.RCMAlarms, "IALMRCMCurrentStatusFrame"}
            };
        #endregion

        public ServerItServiceAlarmStatus() : base()
        {

        }

        public override void InjectData()
        {
            // Does nothing when Config is not an ActionConfigServiceServerItBase.
            if (Config is ActionConfigServiceServerItBase config)
            {
                // Declared before the try so the finally block can release whatever interface was
                // obtained, even when a later step throws.
                IConcWCFService s = null;
                try
                {
                    s = GetDCSItf(config.DcsIpAddress);
                    // Only the first configuration element is used; it supplies both the status
                    // service name and the saved state, and a missing or differently typed element
                    // ends in the catch block.
                    ServerItConfEltConfigurableState<string> confElt = config.ConfEltList.FirstOrDefault() as ServerItConfEltConfigurableState<string>;
                    var r = ReadService(s, config.DeviceId, confElt.ServiceTypeName);
                    
                    // A null or unsuccessful status reading leaves the saved state untouched, so
                    // the next cycle compares against the same old state.
                    if (r?.Success == true)
                    {
                        MaintenanceStatusFlags newState = MaintenanceStatusFlags.Deserialize(r.Value.Value);
                        // The comparison methods below treat a null last state as having no
                        // previous values, so every available entry and log is read.
                        AlarmStatusFlags lastState = confElt.State.FromJson<AlarmStatusFlags>();


                        var currentAlarmsAndEvents = ReadCurrentAlarmsAndEvent(config, s, newState, lastState);
                        var logsValues = ReadLogAlarmsAndEvents(config, s, newState, lastState);
                        var eventPointInProgress = currentAlarmsAndEvents.Select(item => PayloadEventPointValueFactory.Instance.CreateEventPoint(item, config)).ToList();
                        // If a log was not read this cycle, FirstOrDefault yields a default pair
                        // whose key and value are null, and that pair is still passed to the
                        // factory.
                        var alarmPointLog = PayloadEventPointValueFactory.Instance.CreateEventPoints(
                            logsValues.FirstOrDefault(item => item.Key == "IAlarmLogs").Key,
                            logsValues.FirstOrDefault(item => item.Key == "IAlarmLogs").Value, config);
                        var eventPointLog = PayloadEventPointValueFactory.Instance.CreateEventPoints(
                            logsValues.FirstOrDefault(item => item.Key == "IEN50160Events").Key,
                            logsValues.FirstOrDefault(item => item.Key == "IEN50160Events").Value, config);

                        // Filtering runs before naming so names are only fetched for points that
                        // remain; both lists are changed in place.
                        FilterEventsAndAlarms(eventPointInProgress,alarmPointLog);
                        InitializeAlarmName(s, config.DeviceId, eventPointInProgress, alarmPointLog);

                        // The result is null when there is nothing to publish, so state is saved
                        // only after at least one point was published with a true result.
                        var sendResult = SendAlarmsAndEvents(config, eventPointInProgress, alarmPointLog, eventPointLog);
                        if (sendResult == true)
                        {
                            // Saving after publishing keeps the stored counters and log keys in
                            // step with what was sent; Saveconfig marks the configuration for
                            // persisting.
                            SaveState(confElt, newState, lastState, logsValues);
                            config.Saveconfig = true;
                        }                        
                    }

                }
                catch (Exception e)
                {
                    // Any exception skips the state save, so the same changes are read again on
                    // the next cycle.
                    _loggger.Error("Unable to get the alarms and events", e);
                }
                finally
                {
                    ReleaseDCSItf(s);
                }
            }
        }

        #region Initialize Alarm Name

        /// <summary>
        /// Set the name of the alarm point
        /// </summary>
        private void InitializeAlarmName(IConcWCFService dcsItf, string deviceId, List<EventPointValue> eventPointInProgress, List<EventPointValue> alarmPointLog)
        {
            // Only in-progress points flagged as alarms are named, but every log point is
            // included; points whose cause maps to no name service are skipped.
            var alarmToRead = eventPointInProgress.Where(item => item.IsAlarm).Concat(alarmPointLog)
                .Select(item => new { Alarm = item, AlarmNameService = ServiceNameMapper.FindAlarmNameService(item.Cause) })
                .Where(item => !item.AlarmNameService.IsNullOrEmpty());

            // Caches names by EventPointId, so an id that appears both in progress and in the log
            // is read from the device once.
            var alarmNameStock = new Dictionary<string, string>();
            foreach (var item in alarmToRead)
            {
                if (!alarmNameStock.TryGetValue(item.Alarm.EventPointId, out string name))
                {
                    name = ReadAlarmName(dcsItf, deviceId, item.AlarmNameService, item.Alarm);
                    alarmNameStock.Add(item.Alarm.EventPointId, name);
                }
                item.Alarm.Name = name;
            }
        }

        private string ReadAlarmName(IConcWCFService dcsItf, string deviceId, string alarmNameService, EventPointValue alarm)
        {
            string name = string.Empty;
            // The load number is the last dot-separated segment of the id, e.g. an id ending in
            // ".12" reads index 12; a non-numeric segment leaves the name empty.
            if (int.TryParse(alarm.EventPointId.Split('.').LastOrDefault(), out int index))
            {
                var r = dcsItf.ReadService(deviceId, alarmNameService, new CLoadNumberParam(index));
                if (r?.Success == true)
                {
                    // A failed read keeps the empty name, while a successful read with a null
                    // value yields a null name.
                    name = r.Value?.Value;
                }
            }

            return name;
        }

        #endregion

        #region Read

        /// <summary>
        /// Returns the readings of the logs whose counters changed, keyed by service name, each
        /// started from the log key stored at the previous save.
        /// </summary>
        private Dictionary<string, ICmdResult> ReadLogAlarmsAndEvents(ActionConfigServiceServerItBase config, IConcWCFService dcsService, MaintenanceStatusFlags newStates, AlarmStatusFlags oldStates)
        {
            var services = CompareAlarmEventLogs(newStates, oldStates);
            return ReadCompareAlarmEventLogs(dcsService, config.DeviceId, services);
        }

        /// <summary>
        /// Returns the successful frame readings for each index whose status word changed.
        /// </summary>
        private List<ServiceResult> ReadCurrentAlarmsAndEvent(ActionConfigServiceServerItBase config, IConcWCFService dcsService, MaintenanceStatusFlags newStates, AlarmStatusFlags oldStates)
        {
            var status = CompareAlarmEventInProgress(newStates, oldStates);
            return ReadAlarmEventInProgress(dcsService, config.DeviceId, status);
        }
        #endregion

        #region SaveState

        private void SaveState(ServerItConfEltConfigurableState<string> confElt, MaintenanceStatusFlags newStates, AlarmStatusFlags oldState, Dictionary<string, ICmdResult> currentLogs)
        {
            // Round-trips the new flags through JSON to turn them into the stored AlarmStatusFlags
            // type, so only members that map by name carry over.
            AlarmStatusFlags newState = newStates.ToJson().FromJson<AlarmStatusFlags>();
            SaveLastLogsTimestamp(newState.LastLogs, oldState?.LastLogs, currentLogs);
            confElt.State = newState.ToJson();
        }

        private void SaveLastLogsTimestamp(Dictionary<string, string> lastLogs, Dictionary<string, string> oldLogs, Dictionary<string, ICmdResult> currentLogs)
        {
            // The key saved is that of the first alarm in the returned page; when nothing new was
            // read the previous key is carried forward, so the next read starts from the same
            // place.
            var keyLog = (currentLogs.GetValue<string, ICmdResult>("IAlarmLogs")?.Value as CAlarmLogs)?.Alarms?.FirstOrDefault()?.Key;
            if (keyLog == null)
            {
                keyLog = oldLogs?.GetValue<string, string>("IAlarmLogs");
            }

            if (keyLog != null)
            {
                lastLogs.SetValue("IAlarmLogs", keyLog);
            }

            // Same rule for the quality event log, whose key is the Value of the first list entry.
            keyLog = (currentLogs.GetValue<string, ICmdResult>("IEN50160Events")?.Value as CValueList)?.ValueList?.FirstOrDefault()?.Value;
            if (keyLog == null)
            {
                keyLog = oldLogs?.GetValue<string, string>("IEN50160Events");
            }

            // With neither a new nor an old key, the entry is left unset.
            if (keyLog != null)
            {
                lastLogs.SetValue("IEN50160Events", keyLog);
            }
        }

        #endregion

        #region Send Alarms and Events

        private bool? SendAlarmsAndEvents(ActionConfigServiceServerItBase config, List<EventPointValue> eventPointInProgress, List<EventPointValue> alarmPointLog, List<EventPointValue> eventPointLog)
        {
            bool? result = null;
            // Points are published in one call: in-progress first, then alarm logs, then quality
            // event logs.
            List<EventPointValue> alarmAndEventPoint = new List<EventPointValue>();
            alarmAndEventPoint.AddRange(eventPointInProgress);
            alarmAndEventPoint.AddRange(alarmPointLog);
            alarmAndEventPoint.AddRange(eventPointLog);
            // With nothing to send, no publication happens and null is returned, which InjectData
            // does not treat as success, so no state is saved.
            if (alarmAndEventPoint.Any())
            {
                result = DataPublication.Publish(alarmAndEventPoint, config);
            }

            return result;


        }
        #endregion

        #region Filter Alarm

        private static void FilterEventsAndAlarms(List<EventPointValue> eventPointInProgress, List<EventPointValue> alarmPointLog)
        {
            // ToList takes a snapshot because the loop removes items from the same list, which
            // would otherwise break enumeration.
            foreach (var alarmCurrent in eventPointInProgress.Where(item => item.IsAlarm).ToList())
            {
                // Only alarms whose cause is reported in the device's alarm log take part in this
                // deduplication.
                if (IsAlarmInProductLog(alarmCurrent.Cause))
                {
                    // An alarm that is already off and acknowledged is dropped from the
                    // in-progress list, while any matching log entry is kept.
                    if (alarmCurrent.Status == EventPointStatus.Alarm_Off
                        && alarmCurrent.AckStatus == AlarmPointAckStatus.Acked)
                    {
                        eventPointInProgress.Remove(alarmCurrent);
                    }
                    else
                    {
                        // Otherwise the log entry with the same id and start time is removed, so
                        // the alarm is sent once, as an in-progress point.
                        var alarm = alarmPointLog.Find(item => item.EventPointId == alarmCurrent.EventPointId && item.StartAt == alarmCurrent.StartAt);
                        if (alarm != null)
                        {                            
                            alarmPointLog.Remove(alarm);
                        }
                    }

                }
            }

            // Events that are no longer active are not published from the in-progress list.
            eventPointInProgress.RemoveAll(item => item.IsAlarm == false && item.Status == EventPointStatus.Event_Off);
        }

        private static bool IsAlarmInProductLog(string alarmCause)
        {
            // Returns false when the cause is the ending of the alarm-event name mapped for the
            // inrush or EN50160 current-status frame, and true for all other causes.
            return !(ServiceNameMapper.AlarmEventName("IInrushAlarmCurrentStatusFrame").EndsWith(alarmCause)
                               || ServiceNameMapper.AlarmEventName("IEN50160AlarmCurrentStatusFrame").EndsWith(alarmCause));
        }

        #endregion
        #region Read Alarms or Events Summaries functions

        /// <summary>
        /// Method reading the alarm and event logs through an answer dictionary. It is called by ReadLogAlarmsAndEvents method.
        /// </summary>
        /// <param name="dcsItf"></param>
        /// <param name="deviceId"></param>
        /// <param name="logServicesToRead"></param>
        /// <returns>An answer dictionary containing the results of the IAlarmLogs and IEN50160Events services, by service name</returns>
        private Dictionary<string, ICmdResult> ReadCompareAlarmEventLogs(IConcWCFService dcsItf, string deviceId, Dictionary<string, string> logServicesToRead)
        {
            // Each log is read with a CKeyParam built from its stored key; ToDictionary keys the
            // results by the ServiceName each result returns and would throw if two results shared
            // one.
            var answer = logServicesToRead.Select(item =>
            {
                var param = new CKeyParam(item.Value);
                return dcsItf.ReadService(deviceId, item.Key, param);
            }).ToDictionary(item => item.ServiceName);
            return answer;
        }

        /// <summary>
        /// Method reading the Alarms or Events in progress. It is called by ReadCurrentAlarmsAndEvent method.
        /// </summary>
        /// <param name="dcsItf"></param>
        /// <param name="device"></param>
        /// <param name="alarmServicesToRead"></param>
        /// <returns>The list of the successful readings of the IBooleanAlarmCurrentStatusFrame, ... </returns>
        private List<ServiceResult> ReadAlarmEventInProgress(IConcWCFService dcsItf, string device, Dictionary<string, List<int>> alarmServicesToRead)
        {
            // Status array positions are zero-based while the frame service takes a one-based load
            // number, so a change at position 0 reads number 1; unsuccessful readings are dropped.
            var result = alarmServicesToRead.Where(item => item.Value.Count > 0)
                .SelectMany(item => item.Value.Select(index => new ServiceResult(item.Key, index + 1)))
                .Select(item =>
                {
                    item.Result = dcsItf.ReadService(device, item.Service, new CLoadNumberParam(item.Index));
                    return item;
                })
                .Where(item => item.Result.Success).ToList();
            return result;
        }
        #endregion

        #region Compare Device States

        /// <summary>
        /// Method comparing the ushort tables of the new and the old <see cref="MaintenanceStatusFlags"/>.
        /// Can detect which alarms or events occured and determine which service have to be read to specify it in more precisions.
        /// Return a dictionary describing which services are associated to which Alarm or Event.
        /// </summary>
        /// <param name="newStates"></param>
        /// <param name="oldStates"></param>
        /// <returns>The structure listing the alarm and event in progress</returns>
        private Dictionary<string, List<int>> CompareAlarmEventInProgress(MaintenanceStatusFlags newStates, MaintenanceStatusFlags oldStates)
        {
            var result = new Dictionary<string, List<int>>();
            // Each table entry pairs a selector for one ushort array with the frame service to
            // read, and InrushEvents feeds two services. Service names must stay distinct because
            // Add throws on a duplicate key. Every service gets an entry, even when its index list
            // is empty.
            foreach (KeyValuePair<Func<MaintenanceStatusFlags, ushort[]>, string> item in _alarmAndEventTables)
            {
                KeyValuePair<string, List<int>> service = CommpareArray(newStates, oldStates, item.Key, item.Value);
                result.Add(service.Key, service.Value);
            }
            return result;
        }

        /// <summary>
        /// Method comparing the alarm logs and quality event logs counters of the new <see cref="MaintenanceStatusFlags"/> with the old ones.
        /// Can detect which alarms or events logs have to be read.
        /// Return the logs to be read with the key of the last log already read.
        /// </summary>
        /// <param name="newStates"></param>
        /// <param name="oldStates"></param>
        /// <returns>The Dictionary of logs to retrieve</returns>
        private Dictionary<string, string> CompareAlarmEventLogs(MaintenanceStatusFlags newStates, AlarmStatusFlags oldStates)
        {
            Dictionary<string, string> result = new Dictionary<string, string>();
            // A counter equal to 0xFFFF is never read; otherwise a log is read when no old state
            // exists or its counter differs, e.g. AlarmLogs going from 5 to 7.
            if ((newStates?.AlarmLogs != 0xFFFF) && (oldStates == null || newStates?.AlarmLogs != oldStates?.AlarmLogs))
            {
                // The value is the last key saved for that log, or null when there is no old
                // state.
                result.Add("IAlarmLogs", oldStates?.LastLogs.GetValue<string, string>("IAlarmLogs"));
                _loggger.Debug($"New logs to read::Service={"IAlarmLogs"}::Old={oldStates?.AlarmLogs}::New={newStates.AlarmLogs}");
            }

            if ((newStates?.QualityEventLogs != 0xFFFF) && (oldStates == null || newStates?.QualityEventLogs != oldStates?.QualityEventLogs))
            {
                result.Add("IEN50160Events", oldStates?.LastLogs.GetValue<string, string>("IEN50160Events"));
                _loggger.Debug($"New logs to read::Service={"IEN50160Events"}::Old={oldStates?.QualityEventLogs}::New={newStates.QualityEventLogs}");
            }

            return result;
        }

        /// <summary>
        /// Compares 2 tables of 16 bits values item by item in order to detect a modification and know which item has been modified.
        /// </summary>
        /// <param name="newStates"></param>
        /// <param name="oldStates"></param>
        /// <param name="getStateArray"></param>
        /// <param name="serviceName"></param>
        /// <returns>The result value contains the indexes of the modified items</returns>
        private KeyValuePair<string, List<int>> CommpareArray(MaintenanceStatusFlags newStates, MaintenanceStatusFlags oldStates, Func<MaintenanceStatusFlags, ushort[]> getStateArray, string serviceName)
        {
            var result = new KeyValuePair<string, List<int>>(serviceName, new List<int>());
            var newArray = getStateArray.Invoke(newStates);
            var oldArray = oldStates != null ? getStateArray.Invoke(oldStates) : null;

            // A null new array yields no iterations and an empty index list.
            for (int i = 0; newArray != null ? (i < newArray.Length) : false; i++)
            {
                // Reports index i when the new value is not 0xFFFF and either there is no old
                // array or the values differ, e.g. new [3, 0xFFFF, 4] against old [3, 1, 2] gives
                // [2].
                if (newArray[i] != 0xFFFF && (oldArray == null || newArray[i] != oldArray[i]))
                {
                    result.Value.Add(i);
                    _loggger.Debug($"New Alarm/Event to read::Service={serviceName}::Old={oldArray?.ElementAt(i)}::New={newArray?.ElementAt(i)}");
                }
            }

            return result;
        }
        #endregion
    }
}
