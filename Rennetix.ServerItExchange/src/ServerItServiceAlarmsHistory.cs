/*
 * Reads a device's alarm history from the DCS, starting at each configuration element's
 * LastSampleTimeStamp, and turns every history entry into a good-quality ServerIT record. A failed
 * read, or a value that is not an alarm history, yields a single bad-quality record instead.
 * InjectData drives the loop and GetData issues the timestamped read. GetRecords builds the
 * records and advances LastSampleTimeStamp, calling StatusChanged to update IsAlarmActive before
 * BuildDataRecordByRef copies that flag into each record. The element is mutated in place, so
 * LastSampleTimeStamp, IsAlarmActive and LastDataHadGoodQuality carry over from one run to the
 * next.
 */
using log4net;
using log4net.Core;
using Rennetix.ConcentratorWCFSvc;
using Rennetix.ScheduleWCFSidesItf;
using Rennetix.Services;
using Rennetix.Services.Alarm;
using Ixvetia.Framework.Extension;
using System.Collections.Generic;
using System.Linq;
using Fenvovio.ServerIT.Services.InputFacade;

namespace Rennetix.ServerItExchange
{
    public class ServerItServiceAlarmsHistory : ServerItServiceBase
    {
        private static ILog s_logger = LogManager.GetLogger(typeof(ServerItServiceAlarmsHistory));

        public override void InjectData()
        {
            ActionConfigServiceServerItBase action = Config as ActionConfigServiceServerItBase;
            IConcWCFService concentratorDCSItf = null;

            if (action != null)
            {
                List<DataRecordByRef> dataToSend = new List<DataRecordByRef>();
                try
                {
                    concentratorDCSItf = GetDCSItf(action.DcsIpAddress);

                    // retrieve all data to send in treatBehavior field
                    foreach (IServerItConfElt serverItConfElt in action.ConfEltList)
                    {
                        var datas = GetData(concentratorDCSItf, action.DeviceId, serverItConfElt, action.HasBeenSentSuccessfuly);
                        if (datas != null)
                        {
                            // Unlike the single-record alarm service, one element can contribute
                            // several records here, one per history entry.
                            dataToSend.AddRange(datas);
                        }
                        else
                        {
                            if (serverItConfElt.Param != null)
                            {
                                s_logger.WarnFormat("No changes for the device alarms on item: {0} for device id: {1}", serverItConfElt.Param.ToString(), action.DeviceId);
                            }
                            else
                            {
                                s_logger.WarnFormat("No changes for the device alarms for device id: {0}", action.DeviceId);
                            }
                        }
                    }
                }
                finally
                {
                    ReleaseDCSItf(concentratorDCSItf);
                }

                // send datarecord to server it
                if (dataToSend.Count != 0)
                {
                    try
                    {
                        s_logger.InfoFormat("Try to send alarm value to ServerIT for {0}. ActionType: {1}", dataToSend.ToString(), action.ActionType);
                        action.HasBeenSentSuccessfuly = SendDataToServerIt(dataToSend, action);
                    }
                    catch (System.Exception ex)
                    {
                        action.HasBeenSentSuccessfuly = false;
                        s_logger.ErrorFormat("Exception in the SendDataToServerIt for device: {0}. Exception: {1}", action.DeviceId, ex.Message);
                    }
                }
                else
                {
                    s_logger.WarnFormat("No new alarms info to send To ServerIT for Device id: {0}. ActionType: {1}", action.DeviceId, action.ActionType);
                }
            }
        }

        /// <summary>
        /// Asks only for history newer than the element's LastSampleTimeStamp, which GetRecords
        /// moves forward after each successful read, so consecutive runs walk forward through the
        /// device history.
        /// </summary>
        protected virtual List<DataRecordByRef> GetData(IConcWCFService dcsService, string deviceID, IServerItConfElt item, bool hasBeenSentSuccessfuly)
        {
            s_logger.DebugFormat("ReadService::Device={0}::Service={1}", deviceID, item.ServiceTypeName);
            // Param is turned into a string before the read, so every element handled here must
            // carry a non-null Param.
            string param = item.Param.ToString();
            ICmdResult result = ReadDeviceFromTimeStamp(dcsService, deviceID, item.ServiceType, item.LastSampleTimeStamp, param);

            return GetRecords(result, item);
        }

        private List<DataRecordByRef> GetRecords(ICmdResult result, IServerItConfElt serverItConfElt)
        {
            List<DataRecordByRef> dataToSend = new List<DataRecordByRef>();
            DataRecordByRef dataRecord = null;
            IServerItConfEltAlarms serverItConfEltAlarm = serverItConfElt as IServerItConfEltAlarms;
            // A null result, a null value and an unsuccessful result all take this path: one
            // bad-quality record stamped with the current time and the last known alarm state.
            if (result is null || result.Value is null || !result.Success)
            {
                s_logger.InfoFormat("DCS value not read successfuly for {0}. We sent the last value to ServerIt with a bad quality. ActionType: {1}", serverItConfEltAlarm.ServerITReference, Config.ActionType);

                dataRecord = CreateBadQualityData(serverItConfEltAlarm, result);
                dataToSend.Add(dataRecord);
                // Records the failed read on the element; the success branch below sets it back to
                // true.
                serverItConfEltAlarm.LastDataHadGoodQuality = false;
            }
            else
            {
                IBasicAlarmsHistory alarm = result?.Value as IBasicAlarmsHistory;
                if (alarm != null)
                {
                    // Each entry is inserted at the front and the whole list is reversed before
                    // returning, so the final order matches alarm.History. For entries h1, h2, h3
                    // the list becomes [h3, h2, h1], then [h1, h2, h3].
                    foreach (CBasicAlarmHistory historyValue in alarm.History)
                    {
                        // Must run before BuildDataRecordByRef, which takes BoolValue from the
                        // IsAlarmActive that StatusChanged has just set to this entry's Status.
                        // Its return value filters nothing, so every history entry yields a
                        // record.
                        StatusChanged(serverItConfElt, alarm.AlarmID, historyValue);

                        dataRecord = BuildDataRecordByRef(serverItConfElt, historyValue, result);
                        dataToSend.Insert(0, dataRecord);
                    }
                    // find last timestamp updated if new
                    var list = new List<System.DateTime?>(alarm.History.Select(history => history.HistoryDateTime));
                    list.Reverse(); // reverse list to havea sorted list descended

                    // Starts from the newest end and stops at the first dated entry, so the last
                    // dated entry wins. With dates [t1, t2, null] the reversed list is [null, t2,
                    // t1] and LastSampleTimeStamp becomes t2. If no entry has a date, the
                    // timestamp is left as it was.
                    foreach (System.DateTime? d in list)
                    {
                        if (d.HasValue && d.HasValue)
                        {
                            serverItConfEltAlarm.LastSampleTimeStamp = d.Value;
                            break;
                        }
                    }
                }
                else
                {
                    // if device doesn't send any information, we push the actual state with bad quality
                    dataRecord = CreateBadQualityData(serverItConfEltAlarm, result);
                    dataToSend.Add(dataRecord);
                }

                // Set for every successful read, including the branch above that sent a
                // bad-quality record because the value was not an alarm history.
                serverItConfEltAlarm.LastDataHadGoodQuality = true;
            }
            // to send the older first
            dataToSend.Reverse();
            return dataToSend;
        }

        /// <summary>
        /// Sets the element's IsAlarmActive to the entry's Status and returns whether the entry is
        /// newer than LastSampleTimeStamp. The timestamp test overwrites the status-change result,
        /// so a status flip on an entry that is not newer still returns false. A null
        /// HistoryDateTime compares as not greater, which also gives false.
        /// </summary>
        private bool StatusChanged(IServerItConfElt serverItConfElt, string alarmID, CBasicAlarmHistory historyValue)
        {
            bool statusChanged = false;

            // The direct cast requires the concrete ServerItConfEltAlarms; any other
            // implementation throws InvalidCastException.
            ServerItConfEltAlarms serverItConfEltAlarm = (ServerItConfEltAlarms)serverItConfElt;
            bool currentVal = historyValue.Status;

            if (serverItConfEltAlarm.IsAlarmActive != currentVal)
            {
                serverItConfEltAlarm.IsAlarmActive = currentVal;
                statusChanged = true;
                s_logger.DebugFormat(" Device alarm state changed: {0}", alarmID);
            }

            // check if timestamp is different to add this one  
            if (historyValue != null)
                statusChanged = (historyValue.HistoryDateTime > serverItConfEltAlarm.LastSampleTimeStamp);

            if (statusChanged)
                s_logger.InfoFormat("Alarm CHANGED from {0} to {1}. ActionType: {2}", serverItConfEltAlarm.LastSampleTimeStamp, historyValue.HistoryDateTime, Config.ActionType);

            return statusChanged;
        }

        /// <summary>
        /// Builds a good-quality record from one history entry, using the element's current
        /// IsAlarmActive as the value and the entry's own date as the time. When the entry has no
        /// date, LocalDateTime keeps whatever value a new DataRecordByRef starts with.
        /// </summary>
        private DataRecordByRef BuildDataRecordByRef(IServerItConfElt item, IHistoryItem history, ICmdResult result)
        {
            IServerItConfEltAlarms serverItConfEltAlarm = item as IServerItConfEltAlarms;

            DataRecordByRef dataRecord = new DataRecordByRef();
            dataRecord.Destination = (byte)(int)item.TreatBehavior;
            dataRecord.Reference = item.ServerITReference;
            if (history.HistoryDateTime.HasValue)
            {
                dataRecord.LocalDateTime = history.HistoryDateTime.Value;
            }
            dataRecord.BoolValue = serverItConfEltAlarm.IsAlarmActive;
            dataRecord.Quality = (byte)DataRecordQuality.Good;
            dataRecord.Reason = Toolbox.BuildDataRecordReason(result);

            s_logger.InfoFormat("Create of Good quality data for the ServerIT reference: {0}", dataRecord.Reference);

            return dataRecord;
        }

        /// <summary>
        /// Fallback record used when no usable history came back: it repeats the last known
        /// IsAlarmActive, is stamped with the local current time and is marked Bad.
        /// </summary>
        protected virtual DataRecordByRef CreateBadQualityData(IServerItConfElt serverItConfElt, ICmdResult result)
        {
            IServerItConfEltAlarms serverItConfEltAlarm = serverItConfElt as IServerItConfEltAlarms;

            DataRecordByRef dataRecord = new DataRecordByRef();
            dataRecord.Destination = (byte)(int)serverItConfElt.TreatBehavior;
            dataRecord.Reference = serverItConfElt.ServerITReference;
            dataRecord.LocalDateTime = System.DateTime.Now;
            dataRecord.BoolValue = serverItConfEltAlarm.IsAlarmActive;
            dataRecord.Quality = (byte)DataRecordQuality.Bad;
            dataRecord.Reason = Toolbox.BuildDataRecordReason(result);

            s_logger.InfoFormat("Create of Badquality data for the ServerIT reference: {0} with value: {1}", dataRecord.Reference, dataRecord.BoolValue);

            return dataRecord;
        }
    }
}
