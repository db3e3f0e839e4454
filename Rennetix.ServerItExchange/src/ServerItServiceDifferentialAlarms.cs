/*
 * Runs one observation period of threshold-based alarms. It reads every element as the base alarm
 * service does, pairs each returned record with its element, and sends them, adding a reset record
 * for alarms that must fall back to inactive at period end. After the send, every element's period
 * is restarted, with its current value carried over as the next initial value. The foreach casts
 * each ConfEltList entry to ServerItConfEltSoftDifferentialAlarms and throws on any other type.
 * IsAlarmActive, InitialValue and the period state of each element are mutated here and persist
 * across runs.
 */
using log4net;
using log4net.Core;
using Rennetix.ConcentratorWCFSvc;
using Rennetix.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using Fenvovio.ServerIT.Services.InputFacade;

namespace Rennetix.ServerItExchange
{
    public class ServerItServiceDifferentialAlarms : ServerItServiceAlarms
    {
        private static ILog s_logger = LogManager.GetLogger(typeof(ServerItServiceDifferentialAlarms));

        public override void InjectData()
        {
            ActionConfigServiceServerItBase action = Config as ActionConfigServiceServerItBase;
            IConcWCFService concentratorDCSItf = null;

            if (action != null)
            {
                // Each record stays paired with its element so that SendDataToServerIt can decide,
                // element by element, whether a reset record is needed.
                List<KeyValuePair<DataRecordByRef, ServerItConfEltSoftDifferentialAlarms>> dataToSend = new List<KeyValuePair<DataRecordByRef, ServerItConfEltSoftDifferentialAlarms>>();
                try
                {
                    concentratorDCSItf = GetDCSItf(action.DcsIpAddress);

                    // retrieve all data to send in treatBehavior field
                    foreach (ServerItConfEltSoftDifferentialAlarms serverItConfElt in action.ConfEltList)
                    {
                        var datas = GetData(concentratorDCSItf, action.DeviceId, serverItConfElt, action.HasBeenSentSuccessfuly);
                        if (datas != null)
                        {
                            dataToSend.Add(new KeyValuePair<DataRecordByRef, ServerItConfEltSoftDifferentialAlarms>(datas, serverItConfElt));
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
                // end of observation period
                if (dataToSend.Count == 0)
                    action.HasBeenSentSuccessfuly = true;
                // Runs whether or not the send succeeded, and also when nothing was read. An empty
                // run has just set HasBeenSentSuccessfuly to true, so the next run's reads see a
                // success.
                foreach (ServerItConfEltSoftDifferentialAlarms serverItConfElt in action.ConfEltList)
                {
                    s_logger.InfoFormat("End of observation period for ServerIT reference: {0}", serverItConfElt.ServerITReference);
                    RestartPeriod(serverItConfElt);
                }
            }
        }

        /// <summary>
        /// Overload of the base send that takes element-paired records. It may append reset records
        /// to the list, then reduces the list to plain records and calls the base
        /// SendDataToServerIt.
        /// </summary>
        protected bool SendDataToServerIt(List<KeyValuePair<DataRecordByRef, ServerItConfEltSoftDifferentialAlarms>> records, ActionConfigServiceServerItBase config)
        {
            // If the alarm doesn’t send a signal for the entire duration of the observation period (alarm’s value didn’t go beyond the treshold)
            // => Force to send an alarm at 0 for all the alarms (itf send an information only on change, so the problem here is that if they don’t send anything, then the alarms bit remains at the value sent during the last period, but not updated as the period has finished and the bit hasn’t changed)
            
            for (int i = 0; i < records.Count; ++i)
            {
                // records.Count is read again on each pass, so appended resets are visited too.
                // They are skipped because AddDataRecordClone has already made their element
                // inactive, which limits each original record to at most one reset.
                KeyValuePair<DataRecordByRef, ServerItConfEltSoftDifferentialAlarms> rec = records[i];
                ServerItConfEltSoftDifferentialAlarms item = rec.Value;
                switch (item.ActivationMode)
                {
                    // In threshold-exceed mode the period always ends inactive, so an element that
                    // is still active gets a reset record.
                    case ActivationMode.ActivateOnThresholdExceed:
                        if (item.IsAlarmActive)
                        {
                            AddDataRecordClone(records, rec.Key, item, false);
                        }
                        break;
                    // An element whose threshold was exceeded during the period keeps its state;
                    // otherwise an active element gets a reset record.
                    case ActivationMode.ActivateAtPeriodEndIfNoThresholdExceed:
                        if (!item.HasThresholdBeenExceededDuringPeriod)
                        {
                            if (item.IsAlarmActive)
                            {
                                AddDataRecordClone(records, rec.Key, item, false);
                            }
                        }
                        break;
                }
            }
            // Reduces the pairs to records alone, with originals first and appended resets after
            // them, and passes them to the base overload.
            return SendDataToServerIt((from s in records select s.Key).ToList(), config);
        }

        /// <summary>
        /// Copies the record with its time shifted 500 ms later, so the reset is dated after the
        /// record it follows. It then sets the element's IsAlarmActive to the given value and uses
        /// that value as the copy's BoolValue.
        /// </summary>
        private void AddDataRecordClone(List<KeyValuePair<DataRecordByRef, ServerItConfEltSoftDifferentialAlarms>> records, DataRecordByRef rec, ServerItConfEltSoftDifferentialAlarms item, bool isAlarmActive)
        {
            DataRecordByRef recordBad = new DataRecordByRef()
            {
                AnalogValue = rec.AnalogValue,
                BoolValue = rec.BoolValue,
                Destination = rec.Destination,
                LocalDateTime = rec.LocalDateTime.AddMilliseconds(500),
                Quality = rec.Quality,
                Reference = rec.Reference,
                UTCDateTime = rec.UTCDateTime
            };
            item.IsAlarmActive = isAlarmActive;
            recordBad.BoolValue = item.IsAlarmActive;
            s_logger.DebugFormat("Alarm become INACTIVE. current value : {4}, Intial value : {0}, ActivationMode: {1}, ThresoldExceedType {2}, for ServerIT reference: {3}!", item.InitialValue.ToString(), item.ActivationMode.ToString(), item.ServerITReference, item.ThresholdExceedType.ToString(), item.CurrentValue.ToString());
            records.Add(new KeyValuePair<DataRecordByRef, ServerItConfEltSoftDifferentialAlarms>(recordBad, item));
        }

        /// <summary>
        /// Reads CurrentValue before calling Reinitialize and hands it to StartNewPeriod, so the
        /// new period's InitialValue is the last value of the old period; a CurrentValue of 12.5
        /// becomes the next InitialValue 12.5.
        /// </summary>
        private void RestartPeriod(ServerItConfEltSoftDifferentialAlarms item)
        {
            double? currentVal = item.CurrentValue;
            item.Reinitialize();
            StartNewPeriod(item, currentVal);
        }

        /// <summary>
        /// Only stores the initial value and logs the new period's settings; a null value is stored
        /// unchanged.
        /// </summary>
        private void StartNewPeriod(ServerItConfEltSoftDifferentialAlarms item, double? initialValue)
        {
            item.InitialValue = initialValue;
            s_logger.InfoFormat("Start of observation period for ServerIT reference: {0}, Initial Value : {1}, Threshold : {2}, ActivationMode : {3}, ThresoldExceedType : {4}", item.ServerITReference, item.InitialValue.ToString(), item.ThresholdValue.ToString(), item.ActivationMode.ToString(), item.ThresholdExceedType.ToString());
        }
    }
}
