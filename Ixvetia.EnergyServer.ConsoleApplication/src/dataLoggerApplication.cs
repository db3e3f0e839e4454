using System;
using System.Linq;
using log4net;
using Ixvetia.EnergyServer.ClientCommunication;
using Ixvetia.EnergyServer.Framework;
using Ixvetia.EnergyServer.Infrastructure;
using Ixvetia.EnergyServer.Infrastructure.Repository;
using Ixvetia.EnergyServer.DataHub;
using Ixvetia.EnergyServer.Alarm;
using Ixvetia.EnergyServer.DataLogger;
using Ixvetia.Framework.Communities.Diagnostic;
using Ixvetia.Framework.Communities.Diagnostic.Strategies;
using System.Reflection;
using Ixvetia.DataLogger.ServiceMQTT;
using Ixvetia.Framework.Logger.Client;
using Ixvetia.Framework.Core;

namespace Ixvetia.EnergyServer.ConsoleApplication
{
    /// <summary>
    /// Singleton service object hosted by Topshelf; Start and Stop bring the alarm, logging, remote
    /// configuration, MQTT, data event and diagnostic parts up and down.
    /// </summary>
    public class DataloggerApplication
    {
        #region Fields

        private ILog _logger = LogManager.GetLogger(typeof(DataloggerApplication));

        private static DataloggerApplication _instance = new DataloggerApplication();

        private DiagnosticCommunityMember _diagnostic = new DiagnosticCommunityMember(new DefaultDiagnosticCommunityMemberStrategy(Assembly.GetExecutingAssembly(), "data-logger"));

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        private DataloggerApplication()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Get the instance of the data logger.
        /// </summary> 
        public static DataloggerApplication Instance
        {
            get { return _instance; }
        }               

        #endregion

        #region DataloggerApplication Members

        /// <summary>
        /// Start the data logger.
        /// </summary>
        public void Start()
        {
            // Any exception from any step is caught and only logged, so the service reports as
            // started even if a later step failed, and the steps after the failing one never run.
            try
            {
                // The client logger is set up first so that every later step, including failures,
                // can send its log messages.
                LoggerClient.Instance.Sender = "data-logger";
                LoggerClient.Instance.Start();

                EnergyServerLogger.Instance.Info(LogSubjects.Service, "Start the data logger.", _logger);

                // Start the alarm manager singleton.
                AlarmManager.Instance.Start();

                // Start the data logger manager.
                DataLoggerManager.Instance.Start();

                // Start the remote configuration.
                RemoteConfigurationManager.Instance.Start();
                // The remote configuration is fetched on the trigger the loaded configuration names.
                DataLoggerRepository.Instance.RepositoryChanged += (sender, e) => RemoteConfigurationManager.Instance.Initialize(DataLoggerRepository.Instance.Options?.RemoteConfigurationFileTrigger);

                // Add handler on event new file.
                EnergyServerLogger.Instance.OnNew += (object sender, EventArgs<string> fileName) =>
                {
                    // Only the first active remote server is checked; with no active server, or
                    // TransfertLogFile false, the new log file is not uploaded.
                    if (DataLoggerRepository.Instance.RemoteServers.Values.FirstOrDefault(item => item.IsActive)?.TransfertLogFile ?? false)
                    {
                        RemoteServerManager.Instance.PutFile(fileName.Value, "LOG");
                    }
                };

                 // Start the service MQTT
                ServiceManagerMQTT.Instance.Start();

                // Start the Data Event Source.
                DataEventSource.Instance.Start();

                // Load data from the data base.
                DataLoggerRepository.Instance.Load();

                // Start the diag community.
                _diagnostic.Start();

                // Reached only when every step above returned without throwing.
                EnergyServerLogger.Instance.Info(LogSubjects.Service, "Start the data logger completed.", _logger);
            }
            catch (Exception ex)
            {
                // Logged at Info level rather than Error; the exception text is kept in full in
                // the message.
                EnergyServerLogger.Instance.Info(LogSubjects.Service, $"Unable to start the data logger. {ex.ToString()}", _logger);
            }
        }

        /// <summary>
        /// Stop the data logger.
        /// </summary>
        public void Stop()
        {
            // Steps run roughly in reverse of Start, with the data event source first so no new
            // events arrive while the other parts shut down.
            try
            {
                EnergyServerLogger.Instance.Info("service", "Stop the data logger.", _logger);

                // Stop the Data Event Source.
                DataEventSource.Instance.Stop();

                // Stop the remote configuration.
                RemoteConfigurationManager.Instance.Stop();

                // Stop the data logger manager.
                DataLoggerManager.Instance.Stop();

                // Stop the Alarm Manager.
                AlarmManager.Instance.Stop();

                // Stop the service MQTT
                ServiceManagerMQTT.Instance.Stop();

                // Stop the diag community.
                _diagnostic.Stop();

                // Logged before the client logger stops so this message is still sent.
                EnergyServerLogger.Instance.Info(LogSubjects.Service, "Stop the data logger completed", _logger);

                // Stop the client logger to finish sending of log messages.
                LoggerClient.Instance.Stop();
            }
            catch (Exception ex)
            {
                EnergyServerLogger.Instance.Info(LogSubjects.Service, $"Unable to stop the data logger. {ex.ToString()}", _logger);
            }
        }

        #endregion
    }
}
