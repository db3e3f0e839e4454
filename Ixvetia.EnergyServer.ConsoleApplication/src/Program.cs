/*
 * Runs the data logger as a Windows service through Topshelf. HostFactory.Run builds the service
 * around the shared DataloggerApplication instance, calls its Start and Stop when the host starts
 * and stops it, and returns only when the host ends. Its result then becomes the process exit
 * code.
 */
using Ixvetia.EnergyServer.ClientCommunication;
using log4net;
using log4net.Config;
using Ixvetia.EnergyServer.Infrastructure;
using System;
using System.Reflection;
using Topshelf;

namespace Ixvetia.EnergyServer.ConsoleApplication
{
    public class Program
    {
        #region Fields

        private static ILog _logger = LogManager.GetLogger(typeof(Program));
        #endregion

        #region Methods

        private static void Main(string[] args)
        {
            TopshelfExitCode exitCodeResult = HostFactory.Run(configurator =>
              {
                  configurator.Service<DataloggerApplication>(service =>
                  {
                      service.ConstructUsing(settings => DataloggerApplication.Instance);
                      service.WhenStarted(tc => tc.Start());
                      service.WhenStopped(tc => tc.Stop());
                  });

                  configurator.RunAsLocalSystem();

                  configurator.SetServiceName("Ixvetia.DataLogger");
                  configurator.SetDisplayName("Ixvetia Data Logger");
                  configurator.SetDescription($"Ixvetia Data Logger Service {Assembly.GetExecutingAssembly().GetName().Version}");
                  configurator.StartAutomatically();
                  configurator.EnableServiceRecovery(r =>
                  {
                      // The three RestartService(0) calls set the first, second and later failure
                      // actions, so each one restarts the service with no delay.
                      r.RestartService(0);
                      r.RestartService(0);
                      r.RestartService(0);
                      r.OnCrashOnly();
                      // The failure count goes back to zero after this period, which Topshelf
                      // gives in days.
                      r.SetResetPeriod(7);
                  });
              });

            // Converting with the enum's own type code gives its underlying integer, so the exit
            // code shows the host's result.
            int exitCode = (int)Convert.ChangeType(exitCodeResult, exitCodeResult.GetTypeCode());
            Environment.ExitCode = exitCode;
        }
        #endregion
    }
}
