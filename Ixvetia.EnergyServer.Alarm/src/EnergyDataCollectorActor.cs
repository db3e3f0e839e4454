/*
 * Turns incoming energy data into alarm events and reports each event's start and end to the event
 * storage actor. Each item of a collection message is checked for device communication state first
 * and then for data quality. Two in-memory lists remember which device ids and which key/reason
 * pairs already have an open event, so a repeated bad reading sends nothing new. Both lists are
 * reloaded from the storage actor's in-progress events on start and restart, so they follow the
 * persisted state.
 */
using Akka.Actor;
using log4net;
using Ixvetia.EnergyServer.Infrastructure;
using Ixvetia.EnergyServer.Infrastructure.Event;
using Ixvetia.EnergyServer.Model;
using Ixvetia.Framework.Extension;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Ixvetia.EnergyServer.Alarm
{
    class EnergyDataCollectorActor : ReceiveActor
    {
        static ILog _logger = LogManager.GetLogger(typeof(EnergyDataCollectorActor));

        /// <summary>
        /// Device identifier who caused a communication issue.
        /// </summary>
        List<string> _deviceCommunicationIssues = new List<string>();
        /// <summary>
        /// Pairs of data key and event reason that have an open data-quality event; one key can
        /// hold several reasons at the same time.
        /// </summary>
        List<System.Tuple<string, EventReason>> _dataQualityIssues = new List<System.Tuple<string, EventReason>>();


        public EnergyDataCollectorActor()
        {
            _logger.Debug("Constructor EnergyData event collector actor.");

            // Every collection message is handled on the actor's own thread, so the two lists are
            // never touched concurrently.
            Receive<EnergyDataCollectionMessage>(eventEnergyValues => Process(eventEnergyValues.EnergyDatas));
        }


        protected override void PreStart()
        {
            // We call the method of the parent class.
            base.PreStart();

            // Loads the open events before the first message is handled, so events opened before
            // this actor started can still be ended.
            InitializeIssuesInProgress();

        } // method 

        protected override void PreRestart(Exception reason, Object message)
        {
            // We call the method of the parent class.
            base.PreRestart(reason, message);

            // Reloads the lists from storage so that events opened before the failure are still
            // known after the restart.
            InitializeIssuesInProgress();

        } // method 

        /// <summary>
        /// Method that process the event reception.
        /// </summary>
        /// <param name="payload"></param>
        void Process(ReadOnlyCollection<EnergyData> payload)
        {
            // For one item, the device check runs before the quality check, and the items are
            // taken in collection order.
            foreach (EnergyData energyData in payload)
            {
                GetDeviceCommunicationFailure(energyData);
                GetDataQualityIssue(energyData);
            }
        } // method 

        private void GetDataQualityIssue(EnergyData energyData)
        {
            EventRecordMessageFactory eventRecordMessageFactory = new EventRecordMessageFactory();

            // Any quality other than good counts as bad; the item's error code is converted into
            // the event reason.
            if (energyData.Quality != (byte)EnergyDataQuality.QualityGood)
            {
                EventReason badQualityReason = energyData.RetrieveErrorCode().ConvertToEventReason();
                // An event is sent only the first time a key/reason pair is seen; later readings
                // with the same reason only fall through to the check below.
                if (!_dataQualityIssues.Any(evt => evt.Item1 == energyData.Key && evt.Item2 == badQualityReason))
                {
                    EnergyServerLogger.Instance.Warn(LogSubjects.Data,
                        string.Format("Bad data quality for '{0}'. Reason '{1}'.", energyData.Variable.Maybe(item => item.Name),
                        energyData.Reason), _logger);

                    _dataQualityIssues.Add(new System.Tuple<string, EventReason>(energyData.Key, badQualityReason));
                    // Send a message to the storage actor.
                    EventRecordMessage eventMessage = eventRecordMessageFactory.Create(true, true, energyData, energyData.Key, EventSource.DataQuality, badQualityReason);
                    AlarmActorSystem.Instance.EventStorageActor.Tell(eventMessage);
                } // in this case the event has already been sent.

                // Once the reason is no longer a communication failure, end that event
                if (badQualityReason != EventReason.CommunicationFailure)
                {
                    // A different bad reason ends only an open communication-failure event.
                    // Example: key K has CommunicationFailure open and an item arrives with reason
                    // X; an event for (K, X) is opened, CommunicationFailure is ended, and the
                    // list keeps (K, X). Other bad reasons stay open until good quality arrives.
                    System.Tuple<string, EventReason> evtItem = _dataQualityIssues.FirstOrDefault(evt => evt.Item1 == energyData.Key && evt.Item2 == EventReason.CommunicationFailure);
                    if (evtItem != null)
                    {
                        _dataQualityIssues.Remove(evtItem);
                        EnergyServerLogger.Instance.Info(LogSubjects.Data,
                            string.Format("End bad quality for '{0}'. Reason '{1}.", energyData.Variable.Maybe(item => item.Name), EventReason.CommunicationFailure), _logger);

                        // Send a message to the storage actor.
                        EventRecordMessage eventMessage = eventRecordMessageFactory.Create(true, false, energyData, energyData.Key, EventSource.DataQuality, EventReason.CommunicationFailure);
                        AlarmActorSystem.Instance.EventStorageActor.Tell(eventMessage);
                    }
                }
            }
            else
            {
                // Good quality ends every open reason for this key. ToList takes a copy first,
                // because removing from the list while the Where query still enumerates it would
                // throw InvalidOperationException.
                foreach (System.Tuple<string, EventReason> issue in _dataQualityIssues.Where(item => item.Item1 == energyData.Key).ToList())
                {
                    EnergyServerLogger.Instance.Info(LogSubjects.Data,
                        string.Format("End bad quality for '{0}'. Reason '{1}.", energyData.Variable.Maybe(item => item.Name), issue.Item2), _logger);

                    // Remove the event
                    _dataQualityIssues.Remove(issue);                    

                    // Send a message to the storage actor.
                    EventRecordMessage eventMessage = eventRecordMessageFactory.Create(true, false, energyData, issue.Item1, EventSource.DataQuality, issue.Item2);
                    AlarmActorSystem.Instance.EventStorageActor.Tell(eventMessage);
                }
            }
        }

        /// <summary>
        /// Method to retrieve issues in device communication.
        /// </summary>
        /// <param name="energyData"></param>
        void GetDeviceCommunicationFailure(EnergyData energyData)
        {
            EventRecordMessageFactory eventRecordMessageFactory = new EventRecordMessageFactory();

            // Without a device there is no id to track, so a fault is only logged.
            if (energyData.Device != null)
            {
                if (energyData.IsCommunicationFault() == true)
                {
                    // The id list makes the failure event go out once per device until that device
                    // reconnects.
                    if (!_deviceCommunicationIssues.Contains(energyData.Device.Id))
                    {
                        _deviceCommunicationIssues.Add(energyData.Device.Id);

                        EnergyServerLogger.Instance.Error(LogSubjects.DeviceCommunication, string.Format("Communication failure of the device '{0}'.", energyData.Device.Name), _logger);

                        // Send a message to the storage actor.
                        EventRecordMessage eventMessage = eventRecordMessageFactory.Create(true, true, energyData, energyData.Device.Id, EventSource.Device, EventReason.CommunicationFailure);
                        AlarmActorSystem.Instance.EventStorageActor.Tell(eventMessage);
                    }
                } // if 
                else // Reconnection
                {
                    // A healthy reading sends a reconnection event only for a device that has an
                    // open failure; otherwise it does nothing.
                    if (_deviceCommunicationIssues.Contains(energyData.Device.Id))
                    {
                        EnergyServerLogger.Instance.Info(LogSubjects.DeviceCommunication, string.Format("Reconnection of the device '{0}'.", energyData.Device.Name), _logger);

                        _deviceCommunicationIssues.Remove(energyData.Device.Id);

                        // Send a message to the storage actor.
                        EventRecordMessage eventMessage = eventRecordMessageFactory.Create(true, false, energyData, energyData.Device.Id, EventSource.Device, EventReason.CommunicationFailure);
                        AlarmActorSystem.Instance.EventStorageActor.Tell(eventMessage);
                    }
                } // else communication failure
            } // if == null
            else
            {
                if (energyData.IsCommunicationFault() == true)
                {
                    // This failure is not stored in the list, so no end event can follow it.
                    EnergyServerLogger.Instance.Error(LogSubjects.DeviceCommunication, "An unknown device communication failed.", _logger);
                }
            } // else null
        } // method

        private void InitializeIssuesInProgress()
        {
            // Ask returns a task, and reading Result blocks this actor until storage replies; if
            // the task fails, Result throws and the failure reaches the start or restart that
            // called this method.
            var s = AlarmActorSystem.Instance.EventStorageActor.Ask<EventsCollectionResult>(EventStorageActor.ActionCommand.ReadInProgress);

            // A null reply leaves both lists as they are, which is empty on a freshly built actor.
            if (s.Result != null)
            {
                // Initialize data quality issue list.
                _dataQualityIssues = s.Result.Events.Where(item => item.Source == EventSource.DataQuality).Select(item => new System.Tuple<string, EventReason>(item.IdSource, item.Reason)).ToList();

                // Initialize device communication issue list.
                _deviceCommunicationIssues = s.Result.Events.Where(item => item.Source == EventSource.Device).Select(item => item.IdSource).ToList();
            }
            // The logged counts show how many events were carried over from storage.
            _logger.InfoFormat("Data quality issues in progress = {0}", _dataQualityIssues.Count);
            _logger.InfoFormat("Device communication issues in progress = {0}", _deviceCommunicationIssues.Count);

        }   // method

    } // class
} // namespace
