/*
 * Runs the logger service's start and stop work through one shared instance. Start hands the
 * startup to a background task, which starts the MQTT service manager and then the diagnostic
 * community member. Stop shuts them down in the same order on the calling thread. In both methods
 * an exception is written to the log and not rethrown.
 */
using Ixvetia.EnergyServer.Logger.ServiceMQTT;
using Ixvetia.Framework.Communities.Diagnostic;
using Ixvetia.Framework.Communities.Diagnostic.Strategies;
using System;
using System.Reflection;

namespace Ixvetia.EnergyServer.Logger
{
    public class LoggerApplication
    {
        public static LoggerApplication Instance
        {
            get { return _instance; }
        }

        private LoggerApplication()
        {
        }

        public void Start()
        {
            // Start returns before either manager is running, so the host does not wait for
            // startup; a startup failure appears only in the log.
            System.Threading.Tasks.Task.Run(
            () =>
            {
                // Both steps share one try block, so if the MQTT start throws, the diagnostic
                // manager is never started.
                try
                {
                    _logger.Info("Start MQTT Service Manager");
                    ServiceManagerMQTT.Instance.Start();
                    _logger.Info("Start MQTT Service Manager done");

                    _logger.Info("Start Diagnostic Manager");
                    _diagnostic.Start();
                    _logger.Info("Start Diagnostic Manager done");
                }
                catch (Exception ex)
                {
                    _logger.Error($"Unable to start the service::{ex}");
                }
            }
            );
        }

        public void Stop()
        {
            // An exception from the MQTT stop skips the diagnostic stop, since both are in the
            // same try block.
            try
            {
                _logger.Info("Stop MQTT Service Manager");
                ServiceManagerMQTT.Instance.Stop();
                _logger.Info("Stop MQTT Service Manager done");

                _logger.Info("Stop Diagnostic Manager");
                _diagnostic.Stop();
                _logger.Info("Stop Diagnostic Manager done");
            }
            catch (Exception ex)
            {
                _logger.Error($"Unable to stop the service::{ex}");
            }
        }

        #region private Field(s)

        /// <summary>
        /// Static fields initialize in declaration order, so _logger and _diagnostic exist before
        /// _instance is built; with the private constructor, Instance is the only way to reach the
        /// object.
        /// </summary>
        static log4net.ILog _logger = log4net.LogManager.GetLogger(typeof(LoggerApplication));
        static DiagnosticCommunityMember _diagnostic = new DiagnosticCommunityMember(new DefaultDiagnosticCommunityMemberStrategy(Assembly.GetExecutingAssembly(), "logger"));
        static LoggerApplication _instance = new LoggerApplication();

        #endregion
    }
}
