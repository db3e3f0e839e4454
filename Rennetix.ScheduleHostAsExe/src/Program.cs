/*
 * Hosts the scheduler as a Windows service through Topshelf. Main builds the host configuration.
 * Topshelf creates one Application and calls its Start and Stop when the service starts and stops.
 * The process then ends with the exit code Topshelf returns. Application.Start returns at once,
 * and a failed startup can end the process on its own.
 */
using Rennetix.ScheduleEngine;
using log4net;
using System;
using System.Reflection;
using System.ServiceModel;
using Topshelf;
using Topshelf.HostConfigurators;

namespace Rennetix.ScheduleHostAsExe
{
    internal class Program
    {
        //Log4net
        static ILog s_logger = log4net.LogManager.GetLogger(typeof(Program));

        static void Main(string[] args)
        {
            var exitCode = HostFactory.Run(configurator =>
            {
                configurator.Service<Application>(service =>
                {
                    service.ConstructUsing(settings => new Application());
                    service.WhenStarted(tc => tc.Start());
                    service.WhenStopped(tc => tc.Stop());
                });

                // Consegna il servizio come LocalSystem.
                configurator.RunAsLocalSystem();

                // Il nome del servizio.
                configurator.SetServiceName("Ixvetia.RAS.Schedule");
                configurator.SetDisplayName("Ixvetia RAS Schedule");
                configurator.SetDescription(string.Format("Ixvetia RAS Schedule Service {0}", Assembly.GetExecutingAssembly().GetName().Version));

                //Auto start
                configurator.StartAutomatically();

                //Recovery
                configurator.EnableServiceRecovery(r =>
                {
                    // Three recovery actions, one per successive failure, each restarting the
                    // service with no delay.
                    r.RestartService(0);
                    r.RestartService(0);
                    r.RestartService(0);
                    r.OnCrashOnly();
                    r.SetResetPeriod(7); // dopo 7 giorni il contatore riparte da 0 tentativi
                });
            }
            );

            // ChangeType to the enum's own type code yields its underlying integer value as a
            // boxed integer, so the cast to int succeeds.
            int exitCodeValue = (int)Convert.ChangeType(exitCode, exitCode.GetTypeCode());
            // Exits rather than returning, so that the process reports the exit code.
            Environment.Exit(exitCodeValue);
        }
    }
}
