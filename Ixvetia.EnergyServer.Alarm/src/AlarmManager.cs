/*
 * Starts the alarm subsystem and feeds it energy data. Start makes sure the report folder exists,
 * subscribes OnDataEvent to the energy data collection events of DataEventSource, and then starts
 * the alarm actors. Each event's payload is wrapped in an EnergyDataCollectionMessage and told to
 * the energy data collector actor. Stop only hands on to AlarmActorSystem.
 */
using Akka.Actor;
using log4net;
using Ixvetia.EnergyServer.DataHub;
using Ixvetia.EnergyServer.Infrastructure;
using Ixvetia.EnergyServer.Infrastructure.Event;
using System;
using System.IO;

namespace Ixvetia.EnergyServer.Alarm
{
    public class AlarmManager
    {
        private static ILog _logger = LogManager.GetLogger(typeof(AlarmManager));

        /// <summary>
        /// Relative path, so it resolves against the process working directory rather than the
        /// assembly location.
        /// </summary>
        internal static string ReportFolder = @".\Data\Report";
        private IActorRef _dataCollectorActor;

        private static AlarmManager _instance = new AlarmManager();
        public static AlarmManager Instance
        {
            get { return _instance; }
        }

        private AlarmManager() { }

        public void Start()
        { 
            _logger.Info("Start AlarmManager");
            CreateReportFolderDirectory();

            DataEventSource.Instance.Subscribe<EventEnergyDataCollection>(OnDataEvent);

            AlarmActorSystem.Instance.Start();

            _logger.Info("Start AlarmManager completed");
        }
         
        public void Stop()
        {
            AlarmActorSystem.Instance.Stop();
        }

        public void OnDataEvent(EventEnergyDataCollection dataCollection)
        {
            EnergyDataCollectionMessage energyDataCollectionMessage = new EnergyDataCollectionMessage(dataCollection.Payload);

            // Any exception from handing the message on is caught and logged, so it does not
            // propagate back into the event source that called this handler.
            try
            {
                AlarmActorSystem.Instance.EnergyDataCollectorActor.Tell(energyDataCollectionMessage);
            }
            catch (Exception ex)
            {
                // The error is logged; _dataCollectorActor is never assigned here, so no failure is
                // told to it.
                _logger.Error("Failed to forward energy data collection to the collector actor", ex);
                if (_dataCollectorActor != null)
                    _dataCollectorActor.Tell(new Failure { Exception = ex }, _dataCollectorActor);
            }
        }

        private void CreateReportFolderDirectory()
        {
            if (!Directory.Exists(AlarmManager.ReportFolder))
            {
                Directory.CreateDirectory(AlarmManager.ReportFolder);
            }
        }
    }
}
