/*
 * Publishes the alarm report on a schedule and triggers report clean-up, driven by the schedulers
 * in DataLoggerRepository. HandleCommandUpdateScheduler runs at construction and on each
 * repository change; it starts or restarts the cron triggers for the report and clean-up jobs and
 * sends the email service its configuration. Trigger callbacks run outside the actor and only tell
 * it CreateReport or CleanUpReports. Creating a report pauses the event storage actor, reads all
 * stored events, sends them on as an email message, then cleans and resumes the storage.
 */
using Akka.Actor;
using log4net;
using Ixvetia.EnergyServer.Infrastructure;
using Ixvetia.EnergyServer.Infrastructure.Repository;
using Ixvetia.EnergyServer.Infrastructure.Trigger;
using Ixvetia.EnergyServer.Model;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Ixvetia.EnergyServer.Alarm
{
    using Scheduler = Ixvetia.EnergyServer.Model.Scheduler;

    internal class EventReportActor : ReceiveActor
    {
        private enum Command
        {
            UpdateScheduler,
            CreateReport,
            CleanUpReports
        }

        private static ILog _logger = LogManager.GetLogger(typeof(EventReportActor));

        /// <summary>
        /// Running triggers; null when none has been started, and replaced or cleared through the
        /// ref parameters of the trigger helpers.
        /// </summary>
        private ITrigger _reportTrigger = null;
        private ITrigger _reportCleanUpTrigger = null;
        /// <summary>
        /// Local time of the last CreateReport sent; DateTime.MinValue until the first one.
        /// </summary>
        private DateTime _lastReportTimeStamp;
        private EventReportMessageFactory _reportMessageFactory;
        /// <summary>
        /// Built from the clean-up job settings and read when CleanUpReports arrives, which only
        /// comes from the clean-up trigger started after this is set.
        /// </summary>
        private EmailCleanUpMessage _emailCleanUpMessage;

        public EventReportActor()
        {
            _logger.Debug("Constructor EventReportActor");

            _reportMessageFactory = new EventReportMessageFactory();

            DataLoggerRepository.Instance.RepositoryChanged += (sender, e) => AlarmActorSystem.Instance.EventReportActor.Tell(Command.UpdateScheduler);
            // Applied once in the constructor, so triggers run without waiting for a repository
            // change.
            HandleCommandUpdateScheduler();

            Receive<Command>((Command command) => command == Command.CreateReport, (Command value) => HandleCommandCreateReport());
            Receive<Command>((Command command) => command == Command.UpdateScheduler, (Command _) => HandleCommandUpdateScheduler());
            Receive<Command>((command) => command == Command.CleanUpReports, (Command _) => AlarmActorSystem.Instance.EmailServiceActor.Tell(_emailCleanUpMessage));
        }

        private void HandleCommandCreateReport()
        {
            _logger.Info("HandleCommandCreateReport");

            AlarmActorSystem.Instance.EventStorageActor.Tell(EventStorageActor.ActionCommand.Pause);

            // Waits on Result, blocking this actor until the storage actor returns every stored
            // event.
            Task<EventsCollectionResult> response = AlarmActorSystem.Instance.EventStorageActor.Ask<EventsCollectionResult>(EventStorageActor.ActionCommand.ReadAll);

            EmailContentMessage message = _reportMessageFactory.CreateReportData(DataLoggerRepository.Instance.Server.SiteName, DataLoggerRepository.Instance.Server.Name, response.Result);

            LogEventsToReport(response);
 
            AlarmActorSystem.Instance.EmailServiceActor.Tell(message);

            // Clean and Resume are told only after the read has returned and the report message
            // has been handed to the email service.
            AlarmActorSystem.Instance.EventStorageActor.Tell(EventStorageActor.ActionCommand.Clean);

            AlarmActorSystem.Instance.EventStorageActor.Tell(EventStorageActor.ActionCommand.Resume);
        }

        private void HandleCommandUpdateScheduler()
        {
            _logger.Info("HandleCommandUpdateScheduler");

            if (DataLoggerRepository.Instance.Schedulers != null)
            {
                Scheduler reportScheduler = DataLoggerRepository.Instance.Schedulers.Values.FirstOrDefault((Scheduler item) => item.Job is JobAlarmReport);
                if (reportScheduler != null)
                {
                    // When the report trigger is active, storage is told Pause; when the trigger
                    // model is missing or inactive, it is told Resume.
                    AlarmActorSystem.Instance.EventStorageActor.Tell(StartTrigger(reportScheduler.Trigger, ref _reportTrigger, SendCommandCreateReport) ? EventStorageActor.ActionCommand.Pause : EventStorageActor.ActionCommand.Resume);

                    EmailConfigurationMessage message = _reportMessageFactory.CreateReportConfiguration(DataLoggerRepository.Instance.SMTPServer, reportScheduler);

                    AlarmActorSystem.Instance.EmailServiceActor.Tell(message);
                }
                else
                {
                    EnergyServerLogger.Instance.Info(LogSubjects.Report, "No report publication configured");
                }

                Scheduler reportCleanUpScheduler = DataLoggerRepository.Instance.Schedulers.Values.FirstOrDefault((Scheduler item) => item.Job is JobAlarmReportCleanUp);
                if (reportCleanUpScheduler != null)
                {
                    _emailCleanUpMessage = new EmailCleanUpMessage()
                    {
                        BackupTime = (reportCleanUpScheduler.Job as JobAlarmReportCleanUp).BackupTime,
                        MinBackupReports = (reportCleanUpScheduler.Job as JobAlarmReportCleanUp).MinBackupReports
                    };

                    // The return value is ignored; the clean-up trigger does not change the
                    // storage state.
                    StartTrigger(reportCleanUpScheduler.Trigger, ref _reportCleanUpTrigger, SendCommandCleanUpReport);
                }
            }
        }

        /// <summary>
        /// Returns whether the model is active; a null model returns false and leaves any running
        /// trigger as it is.
        /// </summary>
        private bool StartTrigger(Trigger triggerModel, ref ITrigger trigger, EventHandler evenHandler)
        {
            bool isActive = false;
            if (triggerModel == null)
                return false;

            isActive = triggerModel.IsActive;

            if (isActive)
            {
                // Stop first clears a trigger built from another model, so StartCronTrigger finds
                // either none or one built from this model, which it keeps.
                StopCronTrigger(triggerModel, ref trigger, evenHandler);
                StartCronTrigger(triggerModel, ref trigger, evenHandler);
            }
            else
            {
                StopCronTrigger(triggerModel, ref trigger, evenHandler);
            }

            return isActive;
        }

        /// <summary>
        /// If the running trigger has the same model it is kept running as it is; otherwise it is
        /// stopped and a new trigger replaces the reference.
        /// </summary>
        private void StartCronTrigger(Trigger triggerModel, ref ITrigger trigger, EventHandler evenHandler)
        {
            if (trigger != null)
            {
                if (trigger.Model == triggerModel)
                    return;
                StopCronTrigger(triggerModel, ref trigger, evenHandler);
            }

            trigger = TriggerFactory.CreateTrigger(triggerModel);
            trigger.OnNext += evenHandler;
            trigger.Start(false);
        }

        private void StopCronTrigger(Trigger triggerModel, ref ITrigger trigger, EventHandler evenHandler)
        {
            // The existing trigger's model is compared with the given one by ==; only a trigger
            // with a differing model is stopped, unsubscribed and cleared.
            if (trigger != null && trigger.Model != triggerModel)
            {
                // Locks the trigger object, which SendCommandCreateReport also locks when the
                // trigger passes itself as sender, so a running callback finishes before the
                // trigger is stopped.
                lock (trigger)
                {
                    trigger.Stop();
                    trigger.OnNext -= evenHandler;
                    trigger = null;
                }
            }
        }

        private void SendCommandCreateReport(object sender, EventArgs e)
        {
            // Runs on the trigger's thread, not the actor's, and only tells the actor a command.
            lock (sender)
            {
                CronTrigger crsender = sender as CronTrigger;
                if (crsender != null)
                {
                    var timeSinceLastReport = DateTime.Now.Subtract(_lastReportTimeStamp);

                    _logger.InfoFormat("SendCommandCreateReport::LastReportTimeStamp={0}::TimeSinceLastReport={1}", _lastReportTimeStamp,
                        timeSinceLastReport.TotalMilliseconds);

                    // Ticks within 10 seconds of the previous send are dropped: if the last send
                    // was at 0 s, a tick at 3 s is only logged as an error, while one at 15 s
                    // sends CreateReport.
                    if ((_lastReportTimeStamp == DateTime.MinValue) || (timeSinceLastReport > TimeSpan.FromSeconds(10)))
                    {
                        var w = System.Diagnostics.Stopwatch.StartNew();

                        AlarmActorSystem.Instance.EventReportActor.Tell(Command.CreateReport);

                        _logger.InfoFormat("AlarmActorSystem.Instance.EventReportActor.Tell(Command.CreateReport) {0}", w.ElapsedMilliseconds);

                        // Stamped after the Tell, so it marks when the command was sent, not when
                        // the report was made.
                        _lastReportTimeStamp = DateTime.Now;
                    }
                    else
                    {
                        //lets not at least issue the command twice  
                        _logger.ErrorFormat("CronTrigger error::LastTrigger={0}::LastReportTimeStamp={1}", crsender.LastTrigger.TimeOfDay.TotalMilliseconds,
                            _lastReportTimeStamp.TimeOfDay.TotalMilliseconds);
                    }
                }
            }
        }

        private void SendCommandCleanUpReport(object sender, EventArgs e)
        {
            _logger.InfoFormat("SendCommandCleanUpReport");

            AlarmActorSystem.Instance.EventReportActor.Tell(Command.CleanUpReports);
        }

        private static void LogEventsToReport(Task<EventsCollectionResult> response)
        {
            // Reads the already completed Result, so this does not block.
            if (response.Result.Events.Any())
            {
                _logger.InfoFormat("Create report.Events count={0}", response.Result.Events.Count);
            }
            else
            {
                _logger.Info("Create report. No event since the last report.");
            }
        }
    }
}
