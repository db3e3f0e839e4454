/*
 * Process-wide singleton that keeps the data logger configuration in memory (connector, devices,
 * variables, schedulers, remote servers, local server, options, SMTP server) and persists it as
 * XML through DataContractSerializer. Load and Initialize(model) replace that state through
 * CopyFrom, and each replacement re-runs InitializeDefaultValue so the activity report clean-up
 * scheduler is always present. Save only pushes a value into a throttled subject, so the file
 * write happens later on a thread pool task. There OnSaveRepository snapshots the state with
 * CopyTo, overwrites the file under a lock on the instance, and then raises RepositoryChanged.
 */
using log4net;
using Ixvetia.EnergyServer.Framework;
using Ixvetia.EnergyServer.Model;
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Runtime.Serialization;
using System.Threading.Tasks;

namespace Ixvetia.EnergyServer.Infrastructure.Repository
{
    public class DataLoggerRepository
    {
        #region attributes

        private static readonly ILog _logger = LogManager.GetLogger(typeof(DataLoggerRepository));

        /// <summary>
        /// Builds ".//Data//Repository//Configuration.xml", a relative path, so it resolves against
        /// the process's current directory.
        /// </summary>
        private static readonly string _repositoryFileName = string.Format("{0}//{1}", ".//Data//Repository", "Configuration.xml");
        /// <summary>
        /// Built when the type is initialized, so the constructor and its reads of
        /// ApplicationConfiguration.ActivityReport run on first use of the class.
        /// </summary>
        private static readonly DataLoggerRepository _instance = new DataLoggerRepository();

        #endregion attributes

        #region constructor

        private DataLoggerRepository() : base()
        {
            this.Initialize();

            this._saveObserver = new Subject<bool>();

            // Each value starts its own timer, 0 s when force is true and 10 s otherwise, and a
            // value passes only if no newer one arrives first. Save at t=0 and again at t=4
            // therefore produces a single write at t=14. Calls spaced under 10 s apart keep
            // postponing the write.
            this._saveObserver
                .Throttle(force => Observable.Timer(force ? TimeSpan.FromSeconds(0) : TimeSpan.FromSeconds(10)))
                .Subscribe(force => Task.Run(() => this.OnSaveRepository(force)));
        }

        #endregion constructor

        #region properties

        private ISubject<bool> _saveObserver;

        public static DataLoggerRepository Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// Connector and Options are set only by CopyFrom, so they stay null until a model is
        /// loaded, and the parameterless Initialize leaves them untouched.
        /// </summary>
        public Connector Connector { get; private set; }

        /// <summary>
        /// Each dictionary is keyed by item Id and is replaced wholesale on reload or reset, so a
        /// reference taken earlier keeps the old collection.
        /// </summary>
        public ConcurrentDictionary<string, Device> Devices { get; private set; }

        public ConcurrentDictionary<string, Variable> Variables { get; private set; }

        public ConcurrentDictionary<string, Scheduler> Schedulers { get; private set; }

        public ConcurrentDictionary<string, RemoteServer> RemoteServers { get; private set; }

        public LocalServer Server { get; private set; }

        public ConfigurationOptions Options { get; private set; }

        public SMTPServer SMTPServer { get; private set; }

        /// <summary>
        /// Raised after a file is found by Load and after every save attempt, even one whose write
        /// failed.
        /// </summary>
        public event EventHandler<EventArgs> RepositoryChanged;

        #endregion properties

        #region public method

        /// <summary>
        /// Replaces the in-memory state only; it neither writes the file nor raises
        /// RepositoryChanged, and a null model is ignored.
        /// </summary>
        public void Initialize(DataLoggerRepositoryModel repository)
        {
            this.CopyFrom(repository);
        }

        public void Load()
        {
            // With no file, the current state is kept and no event fires.
            if (File.Exists(_repositoryFileName))
            {
                DataLoggerRepositoryModel deserializedRepository = new Framework.Serializer().DeserializeWithDataContractSerializer<DataLoggerRepositoryModel>(_repositoryFileName);
                using (Stream fs = File.OpenRead(_repositoryFileName))
                {
                    StreamReader sr = new StreamReader(fs);
                    // This result is the one passed to CopyFrom. It is null when the XML cannot be
                    // read; CopyFrom then ignores it, but RepositoryChanged still fires.
                    deserializedRepository = DataLoggerRepository.Deserialize(sr.BaseStream);
                }
                this.CopyFrom(deserializedRepository);
                this.RepositoryChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public void Reset()
        {
            // Collections return to empty plus the default scheduler, while Connector and Options
            // keep their values; the write follows the usual 10 s throttle.
            this.Initialize();
            this.Save();
        }

        public void Save()
        {
            this._saveObserver.OnNext(false);
        }

        #endregion public method

        #region private method

        private void Initialize()
        {
            this.Devices = new ConcurrentDictionary<string, Device>();
            this.Variables = new ConcurrentDictionary<string, Variable>();
            this.RemoteServers = new ConcurrentDictionary<string, RemoteServer>();
            this.Schedulers = new ConcurrentDictionary<string, Scheduler>();
            this.SMTPServer = new SMTPServer();
            this.Server = new LocalServer();

            this.InitializeDefaultValue();
        }

        /// <summary>
        /// Ensures the activity report clean-up scheduler exists and is configured
        /// </summary>
        private void InitializeDefaultValue()
        {
            // Looked up by job type, so a loaded scheduler keeps its Id. Its job and trigger are
            // still overwritten from ApplicationConfiguration on every call, replacing any
            // persisted settings.
            Scheduler cleanUp = this.Schedulers.Values.FirstOrDefault(item => item.Job is JobAlarmReportCleanUp);
            if (cleanUp == null)
            {
                cleanUp = new Scheduler();
                this.Schedulers.TryAdd(cleanUp.Id, cleanUp);
            }           
            cleanUp.Job = new JobAlarmReportCleanUp(ApplicationConfiguration.ActivityReport.BackupTime,
                ApplicationConfiguration.ActivityReport.MinBackupNumber);
            cleanUp.Trigger = new TriggerCron(ApplicationConfiguration.ActivityReport.CronTrigger, true);
        }
        private void OnSaveRepository(bool force)
        {
            _logger.InfoFormat("OnSaveRepository start");
            // Each save runs on its own task, so the lock keeps two writes from interleaving on
            // the file.
            lock (this)
            {
                Stopwatch sw = Stopwatch.StartNew();
                try
                {
                    _logger.InfoFormat("OnSaveRepository in progress");
                    DataLoggerRepositoryModel model = new DataLoggerRepositoryModel();
                    this.CopyTo(model);
                    // FileMode.Create truncates an existing file before writing; if the
                    // Data/Repository directory is missing, the exception is caught and logged
                    // below.
                    using (Stream fs = File.Open(_repositoryFileName, FileMode.Create))
                    {
                        // Only BaseStream is used, which is the file stream itself.
                        StreamWriter sr = new StreamWriter(fs);
                        DataLoggerRepository.Serialize(model, sr.BaseStream);
                    }
                }
                catch(Exception err)
                {
                    _logger.Error("Unable to save the repository", err);
                }

                // Kept apart from the write so a failing subscriber is logged without hiding the
                // save outcome or escaping the task.
                try
                {
                    this.RepositoryChanged?.Invoke(this, EventArgs.Empty);
                }
                catch(Exception err)
                {
                    _logger.Error("Fire RepositoryChanged", err);
                }

                _logger.InfoFormat($"OnSaveRepository done::Elapsed={sw.Elapsed}");
            }
        }

        /// <summary>
        /// Copy all properties from repository to the instance of DataLoggerRepository
        /// </summary>
        /// <param name="repository"></param>
        private void CopyFrom(DataLoggerRepositoryModel repository)
        {
            if (repository != null)
            {
                this.Connector = repository.Connector;
                // ToDictionary throws on a duplicate or null Id; two devices with Id "A" raise
                // ArgumentException, leaving properties assigned above already replaced.
                this.Devices = repository.Devices != null ? new ConcurrentDictionary<string, Device>(repository.Devices.ToDictionary(item => item.Id)) : new ConcurrentDictionary<string, Device>();
                this.Variables = repository.Variables != null ? new ConcurrentDictionary<string, Variable>(repository.Variables.ToDictionary(item => item.Id)) : new ConcurrentDictionary<string, Variable>();
                this.Options = repository.Options;
                this.RemoteServers = repository.RemoteServers != null ? new ConcurrentDictionary<string, RemoteServer>(repository.RemoteServers.ToDictionary(item => item.Id)) : new ConcurrentDictionary<string, RemoteServer>();
                this.Schedulers = repository.Schedulers != null ? new ConcurrentDictionary<string, Scheduler>(repository?.Schedulers.ToDictionary(item => item.Id)) : new ConcurrentDictionary<string, Scheduler>();
                // A missing server or SMTP section falls back to new default objects.
                this.Server = repository.Server ?? new LocalServer();
                this.SMTPServer = repository.SMTPServer ?? new SMTPServer();
                this.InitializeDefaultValue();
            }
        }

        /// <summary>
        /// Copy all properties from the instance of DataLoggerRepository to repository
        /// </summary>
        /// <param name="repository"></param>
        private void CopyTo(DataLoggerRepositoryModel repository)
        {
            if (repository != null)
            {
                repository.Connector = this.Connector;
                // The lists are new, but they hold the same Device and Variable objects as the
                // dictionaries.
                repository.Devices = this.Devices.Values.ToList();
                repository.Variables = this.Variables.Values.ToList();
                repository.Options = this.Options;
                repository.RemoteServers = this.RemoteServers.Values.ToList();
                repository.Schedulers = this.Schedulers.Values.ToList();
                repository.Server = this.Server;
                repository.SMTPServer = this.SMTPServer;
            }
        }

        private static void Serialize(DataLoggerRepositoryModel data, System.IO.Stream stream)
        {
            try
            {
                // Needs a seekable stream; both callers pass a file stream.
                stream.Position = 0;
                DataContractSerializer dcs = new DataContractSerializer(typeof(DataLoggerRepositoryModel));
                dcs.WriteObject(stream, data);

            }
            catch (SerializationException err)
            {
                _logger.Error("Serialization error occured", err);
            }
            catch (Exception err)
            {
                _logger.Error("Exception error occured", err);
            }
        }

        private static DataLoggerRepositoryModel Deserialize(System.IO.Stream stream)
        {
            DataLoggerRepositoryModel data = null;
            try
            {
                stream.Position = 0;

                DataContractSerializer dcs = new DataContractSerializer(typeof(DataLoggerRepositoryModel));
                data = dcs.ReadObject(stream) as DataLoggerRepositoryModel;
            }
            catch (SerializationException err)
            {
                // Deserialization failures are logged only at Debug level, and the method then
                // returns null.
                _logger.Debug("Deserialization error occured", err);
            }
            catch (Exception err)
            {
                _logger.Debug("Exception error occured", err);
            }
            return data;
        }

        #endregion private method
    }
}
