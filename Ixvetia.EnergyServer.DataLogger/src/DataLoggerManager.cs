/*
 * Keeps one energy data logger paired with one trigger for each data publication scheduler in the
 * data logger repository, and rebuilds or adjusts those pairs whenever the repository reports a
 * change. Incoming energy data collections are split by variable and written to every logger that
 * contains those variables. When a trigger fires, its paired logger backs up, and the resulting
 * backup file is turned into generated files that are handed to the remote server manager under
 * "DATA". Start wires the repository event and the data subscription; Stop unwires them. The
 * shared list of pairs is also the lock object in the trigger, data and removal paths.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Text;
using log4net;
using Ixvetia.EnergyServer.ClientCommunication;
using Ixvetia.EnergyServer.Infrastructure;
using Ixvetia.EnergyServer.Model;
using Ixvetia.EnergyServer.DataHub;
using System.IO;
using Ixvetia.EnergyServer.Infrastructure.Event;
using Ixvetia.EnergyServer.Infrastructure.Repository;
using Ixvetia.Framework.Extension;
using Ixvetia.EnergyServer.CEP.Core;
using Ixvetia.EnergyServer.Infrastructure.Trigger;

namespace Ixvetia.EnergyServer.DataLogger
{
    using Scheduler = Ixvetia.EnergyServer.Model.Scheduler;
    /// <summary>
    /// Process-wide coordinator reached through Instance; Start must run before repository changes
    /// or data events reach it.
    /// </summary>
    public class DataLoggerManager
    {
        static private DataLoggerManager _instance = new DataLoggerManager();
        static private ILog _logger = LogManager.GetLogger(typeof(DataLoggerManager));
        private IDisposable _disposableDataEvent;
        /// <summary>
        /// Logger/trigger pairs currently running; it doubles as the lock object for code that
        /// reads or edits it from trigger and data callbacks.
        /// </summary>
        private List<DataLoggerFileAndTriggerTuple> _tuplesDataLoggerFileTrigger = new List<DataLoggerFileAndTriggerTuple>();
       
        /// <summary>
        /// Names the same folder as the log directory below, written with a trailing separator; it
        /// is the file loggers' destination path and the generator folder for backups.
        /// </summary>
        private string _fileInProgressDirectory = ".\\Data\\DataLogger\\";
        private string _currentLogDirectory = ".\\Data\\DataLogger";

        public DataLoggerManager()
        { 
        }

        public static DataLoggerManager Instance 
        {
            get { return _instance; }
        }

        public void Start()
        {
            _logger.Info("Start DataLoggerManager");
            // Repository changes drive the creation and reconfiguration of every logger/trigger
            // pair.
            DataLoggerRepository.Instance.RepositoryChanged += OnRepositoryChanged;
            _disposableDataEvent = DataEventSource.Instance.Subscribe<EventEnergyDataCollection>(OnDataEvent);
            Directory.CreateDirectory(_currentLogDirectory);
            Directory.CreateDirectory(_fileInProgressDirectory);
            // These static paths are shared by all file loggers.
            FileEnergyDataLogger.Path = _currentLogDirectory;
            FileEnergyDataLogger.DestinationPath = _fileInProgressDirectory;
            _logger.Info("Start DataLoggerManager OK");
        }

        /// <summary>
        /// The null check lets Stop run twice, or before Start, without disposing anything.
        /// </summary>
        public void Stop()
        {
            DataLoggerRepository.Instance.RepositoryChanged -= OnRepositoryChanged;

            if (_disposableDataEvent != null)
            {
                _disposableDataEvent.Dispose();
                _disposableDataEvent = null;
            }
        }

        #region Repository Events


        /// <summary>
        /// On every change the remote server is reconfigured with the first active remote server
        /// (null if none) and a freshly built cleanup schedule; each publication scheduler then
        /// either gets a new pair or has its existing pair updated, removed or rebuilt.
        /// </summary>
        private void OnRepositoryChanged(object sender, EventArgs e)
        {
            var localServer = DataLoggerRepository.Instance.Server;
            var remoteServer = DataLoggerRepository.Instance.RemoteServers.Values.FirstOrDefault(item => item.IsActive);
            var scheduleCleanFolder = CreateCleanUpScheduler();
            RemoteServerManager.Instance.Configure(remoteServer, scheduleCleanFolder);

            // The type filter here guarantees that the cast below and the cast in
            // CreateDataLoggerAndTrigger succeed.
            var schedulers = DataLoggerRepository.Instance.Schedulers.Values.Where(item => item.Job is JobRemoteServerPublicationDataType).ToList();

            if (schedulers.Any())
            {
                // Here we get files for dynamic file logging and trigger
                foreach (var scheduler in schedulers)
                {
                    var dataPublicationJob = scheduler.Job as JobRemoteServerPublicationDataType;
                    _logger.DebugFormat("Scheduler=[{0}]", scheduler);

                    if (dataPublicationJob != null)
                    {
                        // Existing pairs are matched by job id. A job with a new id but the same
                        // publication name is caught below by name, so its old pair is replaced
                        // rather than duplicated.
                        var dataLoggerFileTrigger = _tuplesDataLoggerFileTrigger.FirstOrDefault(item => item.DataLogger.Job.Id == dataPublicationJob.Id);

                        if (dataLoggerFileTrigger == null)
                        {
                            RemoveExistingDataLoggerAndTrigger(dataPublicationJob);
                            CreateDataLoggerAndTrigger(localServer, scheduler);
                        }
                        else
                        {
                            // The local server is reapplied even when the pair is about to be
                            // removed for an inactive trigger.
                            dataLoggerFileTrigger.DataLogger.Initialize(localServer);
                            if (!scheduler.Trigger.IsActive)
                            {
                                lock (_tuplesDataLoggerFileTrigger)
                                {
                                    RemoveDataLoggerAndTrigger(dataLoggerFileTrigger);
                                }
                            }
                            else
                            {
                                if (dataLoggerFileTrigger.Trigger.HasChanged(scheduler.Trigger))
                                {
                                    EnergyServerLogger.Instance.Info(LogSubjects.ConfigChange, string.Format("Changes detected in the data logger configuration for '{0}' data publication.", dataPublicationJob.DataPublication), _logger);
                                    // The old trigger is stopped and unhooked before it is
                                    // replaced, so it can no longer call OnTriggerNext; the
                                    // replacement is then found there by its own model id.
                                    StopTrigger(dataLoggerFileTrigger.Trigger);
                                    dataLoggerFileTrigger.Trigger = TriggerFactory.CreateTrigger(scheduler.Trigger);
                                    dataLoggerFileTrigger.DataLogger.Initialize(scheduler.Trigger);
                                    StartTrigger(dataLoggerFileTrigger.Trigger);
                                }
                                else
                                {
                                    EnergyServerLogger.Instance.Info(LogSubjects.ConfigChange, string.Format("No changes detected in the data logger configuration for '{0}' data publication.", dataPublicationJob.DataPublication), _logger);
                                }

                                // The logger compares its job and the current variable list.
                                // Backup means the data layout changed, Update means only the
                                // variables changed, and any other state needs nothing.
                                var changeState = dataLoggerFileTrigger.DataLogger.HasChanged(dataPublicationJob, DataLoggerRepository.Instance.Variables.Values.ToList());

                                if (changeState == ChangeStates.Backup)
                                {
                                    EnergyServerLogger.Instance.Info(LogSubjects.ConfigChange, string.Format("Changes detected in the data logger configuration for '{0}' data aggregation.", dataPublicationJob.DataPublication), _logger);
                                    // Data held under the old configuration is backed up before
                                    // the logger is reinitialized with the new job.
                                    dataLoggerFileTrigger.DataLogger.Backup();
                                    dataLoggerFileTrigger.DataLogger.Initialize(dataPublicationJob);
                                }
                                else if (changeState == ChangeStates.Update)
                                {
                                    dataLoggerFileTrigger.DataLogger.Update(DataLoggerRepository.Instance.Variables.Values.ToList());
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                _logger.Warn("No schedulers configured for the DataLogger");
            }
        }

        /// <summary>
        /// Builds a composite job with two folder cleanups, "DATA" and "LOG", each with its own
        /// retention time and minimum backup count from configuration, run on the configured cron
        /// expression.
        /// </summary>
        private static Scheduler CreateCleanUpScheduler()
        {
            Jobs jobClean = new Jobs();

            Scheduler cleanupScheduler = new Scheduler()
            {
                Job = jobClean,
                Trigger = new TriggerCron(ApplicationConfiguration.DataLogger.CronTrigger, true)
            };

            IFileGenerator generatorFile = FileGeneratorFactory.Create("DATA");

            // The DATA cleanup takes its GroupBy from the DATA file generator, so cleanup groups
            // files the same way they are generated.
            jobClean.Children.Add(new JobFolderCleanUp("DATA", ApplicationConfiguration.DataLogger.BackupTimeData, ApplicationConfiguration.DataLogger.MinBackupNumberData) { GroupBy = generatorFile.GroupBy});
            jobClean.Children.Add(new JobFolderCleanUp("LOG", ApplicationConfiguration.DataLogger.BackupTimeLog, ApplicationConfiguration.DataLogger.MinBackupNumberLog));
            return cleanupScheduler;
        }

        /// <summary>
        /// Callers hold the list lock. A null argument, as from a failed lookup, does nothing. The
        /// logger stops before its trigger.
        /// </summary>
        private void RemoveDataLoggerAndTrigger(DataLoggerFileAndTriggerTuple dataLoggerFileAndTrigger)
        {
            if (dataLoggerFileAndTrigger != null)
            {
                StopDataLogger(dataLoggerFileAndTrigger.DataLogger);
                StopTrigger(dataLoggerFileAndTrigger.Trigger);
                _tuplesDataLoggerFileTrigger.Remove(dataLoggerFileAndTrigger);
            }
        }

        private void RemoveExistingDataLoggerAndTrigger(JobRemoteServerPublicationDataType job)
        {
            lock (_tuplesDataLoggerFileTrigger)
            {
                // Matches by publication name, not job id, so a reconfigured job replaces the pair
                // left by its predecessor.
                var dataLoggerFileAndTrigger = _tuplesDataLoggerFileTrigger.FirstOrDefault(item => item.DataLogger.Job.DataPublication == job.DataPublication);
                RemoveDataLoggerAndTrigger(dataLoggerFileAndTrigger);
            }
        }

        /// <summary>
        /// Nothing is created for an inactive trigger apart from an info log line.
        /// </summary>
        private void CreateDataLoggerAndTrigger(LocalServer localServer, Scheduler scheduler)
        {
            _logger.DebugFormat("CreateDataLoggerAndTrigger::Server=[{0}]::Scheduler=[{1}]", localServer, scheduler);
                    
            if (scheduler.Trigger.IsActive)
            {
                EnergyServerLogger.Instance.Info(LogSubjects.Data, string.Format("Start data logging for {0}", ToString(scheduler)), _logger);
                DataLoggerFileAndTriggerTuple tuple = new DataLoggerFileAndTriggerTuple
                {
                    DataLogger = EnergyDataLoggerFactory.CreateDataLogger(scheduler.Job, scheduler.Trigger),
                    Trigger = TriggerFactory.CreateTrigger(scheduler.Trigger)
                };

                tuple.DataLogger.Initialize(localServer);

                // The logger starts, with its backup handler attached, before its trigger can fire
                // and ask for a backup.
                StartDataLogger(tuple.DataLogger);

                StartTrigger(tuple.Trigger);

                // The pair becomes visible to data events and trigger lookups only after both
                // parts are running.
                lock (_tuplesDataLoggerFileTrigger)
                {
                    _tuplesDataLoggerFileTrigger.Add(tuple);
                }

                _logger.DebugFormat("Create new DataLogger for the Job=[{0}]", scheduler.Job);
            }
            else
            {
                _logger.InfoFormat("No data logging for {0}.", ((JobRemoteServerPublicationDataType)scheduler.Job).DataPublication);
            }
        }
        #endregion

        /// <summary>
        /// Locking on the manager makes each backup finish file generation and upload before the
        /// next backup file is processed.
        /// </summary>
        private void OnDataLoggerBackupFile(Object sender, Ixvetia.Framework.Core.EventArgs<BackupFileEvent> e )
        {
            _logger.DebugFormat("OnDataLoggerBackupFile::BackupFileEvent=[{0}]", e.Value);

            lock (this)
            {
                IDataLoggerReader dataLoggerReader = new FileDataLoggerReader(e.Value);
                IFileGenerator fileGenerator = FileGeneratorFactory.Create(_fileInProgressDirectory);
                // The generator reads the backed-up data and returns the paths of the files it
                // wrote; these are sent under "DATA", the same folder name the cleanup job uses.
                IList<string> pathFilenames = fileGenerator.Generate(dataLoggerReader);
                RemoteServerManager.Instance.PutFiles(pathFilenames, "DATA");
            }
        }
        
        private void OnTriggerNext(object sender, EventArgs e)
        {
            ITrigger trigger = sender as ITrigger;

            // Names an unnamed worker thread after the trigger so its log lines can be traced; a
            // name that is already set is kept.
            if (string.IsNullOrEmpty(System.Threading.Thread.CurrentThread.Name))
            {
                System.Threading.Thread.CurrentThread.Name = trigger.Model.Name;
            }

            _logger.DebugFormat("TriggerOnNext::Trigger=[{0}]", sender);

            IEnergyDataLogger dataLogger;

            lock (_tuplesDataLoggerFileTrigger)
            {
                // Finds the pair by trigger model id; Maybe yields null when no pair matches, for
                // example after the pair was removed.
                dataLogger = _tuplesDataLoggerFileTrigger.FirstOrDefault(item => item.Trigger.Model.Id == trigger.Model.Id)
                     .Maybe(item => item.DataLogger);
            }

            if (dataLogger != null)
            {
                // Backup runs outside the list lock, so data events are not blocked while it runs.
                dataLogger.Backup();
            }
        }

        /// <summary>
        /// Example: a payload with variables A, B and C, logger L1 containing A and B, and L2
        /// containing D, gives one entry (L1, [A, B]); L2 gets nothing because its list is empty.
        /// </summary>
        public void OnDataEvent(EventEnergyDataCollection dataCollection)
        {
            List<System.Tuple<IEnergyDataLogger, List<Infrastructure.Event.EnergyData>>> values;
            lock (_tuplesDataLoggerFileTrigger)
            {
                values = _tuplesDataLoggerFileTrigger.Select(file => new System.Tuple<IEnergyDataLogger, List<Infrastructure.Event.EnergyData>>(file.DataLogger, dataCollection.Payload.Where(item => file.DataLogger.Contains(item.Variable)).ToList()))
                    .Where(value => value.Item2.Count != 0).ToList();
            } 

            if (values.Any())
            {
                foreach (var value in values)
                {
                    // Each logger receives only its own items, stamped with the original
                    // collection's start time; writes happen after the lock is released.
                    EventEnergyDataCollection newFilteredDataEvents = new EventEnergyDataCollection(dataCollection.StartTime, value.Item2);
                    value.Item1.Write(newFilteredDataEvents);
                }
            }

            else
            {
                // A warning for each variable is logged only when no logger took any item; a
                // payload that is partly matched logs nothing for the unmatched variables. A null
                // variable is reported with an empty name.
                var variablesNames = dataCollection.Payload.Select(item => item.Variable?.Name);

                foreach (var name in variablesNames)
                {
                    EnergyServerLogger.Instance.Warn(LogSubjects.Data, string.Format("No data publication configured for '{0}'.", name), _logger);
                }
            }
        }

        private void StartTrigger(ITrigger trigger)
        {
            // The handler is attached before Start so the first firing is not missed.
            trigger.OnNext += OnTriggerNext;
            trigger.Start(false);
        }

        private void StopTrigger(ITrigger trigger)
        {
            // Stopping before unhooking keeps a firing already under way handled rather than
            // dropped halfway.
            trigger.Stop();
            trigger.OnNext -= OnTriggerNext;
        }

        private void StartDataLogger(IEnergyDataLogger dataLogger)
        {
            dataLogger.OnBackupFile += OnDataLoggerBackupFile;
            dataLogger.Start();
        }

        private void StopDataLogger(IEnergyDataLogger dataLogger)
        {
            dataLogger.Stop();
            dataLogger.OnBackupFile -= OnDataLoggerBackupFile;
        }

        /// <summary>
        /// Produces text such as "Pub1. Logging in one file for all equipments. Cron expression =
        /// '...'." for the start-of-logging log line.
        /// </summary>
        private string ToString(Scheduler scheduler)
        {
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append(ToString(scheduler.Job));
            stringBuilder.Append(ToString(scheduler.Trigger));
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Jobs that are not data publication jobs give an empty string.
        /// </summary>
        private string ToString(Job source)
        {
            StringBuilder stringBuilder = new StringBuilder();

            if (source is JobRemoteServerPublicationDataType jobRemoteServer)
            {
                stringBuilder = stringBuilder.Append(jobRemoteServer.DataPublication);
                // Any aggregation other than OneFile is reported as one file per equipment.
                if (jobRemoteServer.DataAggregation == DataAggregationType.OneFile)
                {
                    stringBuilder.AppendFormat(". Logging in one file for all equipments.");
                }
                else
                {
                    stringBuilder.AppendFormat(". Logging in one file for per equipment.");

                }
            }

            return stringBuilder.ToString();
        }

        /// <summary>
        /// Only cron triggers are described; any other trigger adds nothing.
        /// </summary>
        private string ToString(Trigger source)
        {
            TriggerCron trigger = source as TriggerCron;
            string result = string.Empty;

            if (trigger != null)
            {
                result = string.Format(" Cron expression = '{0}'.", trigger.Expression);
            }

            return result;
        }

    }


}
