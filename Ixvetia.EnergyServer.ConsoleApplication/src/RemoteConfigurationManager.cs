/*
 * Keeps the local repository configuration file up to date with a copy held on the remote server.
 * Initialize stores a trigger model. Start rebuilds the trigger from that model and subscribes
 * OnTriggerNext, and Stop unsubscribes and discards the trigger. Initialize may be called before
 * or after Start: once started, a new model restarts the trigger at once, and otherwise the model
 * waits for the next Start. On each tick, CONF/Configuration.xml is fetched through
 * RemoteServerManager. Its LastSave is compared with the local copy's, and the local file is
 * overwritten only when the remote one is newer.
 */
using System;
using System.IO;
using System.Threading;
using log4net;
using Ixvetia.EnergyServer.ClientCommunication;
using Ixvetia.EnergyServer.Infrastructure.Trigger;
using Ixvetia.EnergyServer.Infrastructure;
using Ixvetia.EnergyServer.Model;
using Ixvetia.EnergyServer.Framework;
using Ixvetia.FenvovioStudio.Models;
using Trigger = Ixvetia.EnergyServer.Model.Trigger;
using Ixvetia.Framework.Extension;

namespace Ixvetia.EnergyServer.ConsoleApplication
{
    /// <summary>
    /// Class manager for remote configuration.
    /// </summary>
    public class RemoteConfigurationManager
    {
        #region Fields

        // Logger.
        private static ILog _logger = LogManager.GetLogger(typeof(RemoteConfigurationManager));

        // The instance to synchronize the remote configuration.
        private static RemoteConfigurationManager _instance = new RemoteConfigurationManager();

        // The trigger to perform synchronisation.
        private ITrigger _trigger;

        // The trigger model.
        private Trigger _triggerModel;

        // Flag to know whether the manager is started.
        private bool _isStarted;
        #endregion

        #region Constructors

        /// <summary>
        /// Runs once, when the static instance is created, so the local copy's folder exists before
        /// any sync. The path is relative to the current working directory.
        /// </summary>
        private RemoteConfigurationManager()
        {
            if (!Directory.Exists(".//Data//Repository"))
            {
                Directory.CreateDirectory(".//Data//Repository");
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Get the remote configuration manager instance.
        /// </summary>
        public static RemoteConfigurationManager Instance
        {
            get { return _instance; }
        }

        #endregion

        #region RemoteConfigurationManager Members

        /// <summary>
        /// Start the application.
        /// </summary>
        public void Start()
        {
            // Stop the application.
            Stop();

            // Without a model, no trigger is created, but the flag is still set so that a later
            // Initialize starts one.
            if (_triggerModel != null)
            {
                // Create a new trigger.
                _trigger = TriggerFactory.CreateTrigger(_triggerModel);
                _trigger.Start(true);
                _trigger.OnNext += OnTriggerNext;
            }

            // Update the flag.
            _isStarted = true;
        }

        /// <summary>
        /// Initialize the remote configuration with a trigger.
        /// </summary>
        /// <param name="triggerModel">The trigger model parameters.</param>
        public void Initialize(Trigger triggerModel)
        {
            // Trigger and period.
            _triggerModel = triggerModel;

            // Launch the manager if started.
            if (_isStarted)
            {
                // Start calls Stop first, so the old trigger is stopped and unsubscribed before
                // one is built from the new model.
                Start();
            }
        }

        /// <summary>
        /// Stop the service.
        /// </summary>
        public void Stop()
        {
            if (_trigger != null)
            {
                _trigger.Stop();
                // Unsubscribing keeps a stopped trigger from calling OnTriggerNext again.
                _trigger.OnNext -= OnTriggerNext;
                _trigger = null;
            }

            // Update the flag.
            _isStarted = false;
        }

        #endregion

        #region Methods

        private void OnTriggerNext(object sender, EventArgs e)
        {
            // TryEnter skips a tick while the previous one is still running, so ticks never
            // overlap and are not queued.
            if (Monitor.TryEnter(this))
            {
                try
                {
                    string fileName = RemoteServerManager.Instance.GetFile(Path.Combine("CONF", "Configuration.xml"));
                    if (!fileName.IsNullOrEmpty())
                    {
                        DateTime tmToget = RepositoryLastSave(fileName);
                        // MinValue comes back when the downloaded file could not be deserialized,
                        // in which case nothing is copied.
                        if (tmToget != DateTime.MinValue)
                        {
                            string localfile = Path.GetFullPath(Path.Combine(".//Data//Repository", "Configuration.xml"));
                            // A missing local file also yields MinValue, so any real remote date
                            // wins. For example, a remote LastSave at 10:00 against no local file
                            // leads to a copy.
                            DateTime tmLocal = RepositoryLastSave(localfile);
                            // Strictly greater, so equal timestamps leave the local file
                            // untouched.
                            if (tmToget > tmLocal)
                            {
                                File.Copy(fileName, localfile, true);
                            }
                        }
                        // The downloaded file is removed whether or not it was copied.
                        File.Delete(fileName);
                    }
                }
                catch (Exception ex)
                {
                    // The error is logged and not rethrown, so the trigger keeps firing later
                    // ticks.
                    EnergyServerLogger.Instance.Error(LogSubjects.Config, "Unable to get the remote configuration file.", ex, _logger);
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Returns the LastSave stored in the serialized RepositoryModel. It returns MinValue when
        /// the file is missing, which is also logged, or when deserialization returns null.
        /// </summary>
        private static DateTime RepositoryLastSave(string fileName)
        {
            DateTime tm = DateTime.MinValue;

            if (File.Exists(fileName))
            {
                Serializer serializer = new Serializer();
                var repository = serializer.DeserializeWithDataContractSerializer<RepositoryModel>(fileName);
                if (repository != null)
                {
                    tm = repository.ModelInformation.LastSave;
                }
            }
            else
            {
                EnergyServerLogger.Instance.Error(LogSubjects.Config, $"Unable to find the file '{fileName}'.", _logger);
            }

            return tm;
        }

        #endregion
    }
}
