/*
 * Hosts LoggerApplication as a Windows service through Topshelf. Main hands control to
 * HostFactory.Run, which calls Start and Stop on the shared instance as the service starts and
 * stops.
 */
using log4net;
using System;
using System.Reflection;
using Topshelf;
using Topshelf.HostConfigurators;
using Topshelf.Runtime;
using Topshelf.ServiceConfigurators;

namespace Ixvetia.EnergyServer.Logger
{
    class Program
    {
        private static ILog _logger = LogManager.GetLogger(typeof(Program));
        static void Main(string[] args)
        {
            HostFactory.Run(
            (HostConfigurator configurator) =>
            {
                configurator.
                Service<LoggerApplication>((ServiceConfigurator<LoggerApplication> service) =>
                    {
                        // Each construction returns the same instance, so the object Topshelf
                        // starts is also the one it stops.
                        service.ConstructUsing(
                            (settings) => LoggerApplication.Instance
                        );

                        service.WhenStarted(tc => tc.Start());
                        service.WhenStopped(tc => tc.Stop());
                    }
                );

                configurator.RunAsLocalSystem();
                configurator.SetServiceName("Ixvetia.Webview.Log");
                configurator.SetDisplayName("Ixvetia Webview Log");
                configurator.SetDescription($"Ixvetia Webview Log Service {Assembly.GetExecutingAssembly().GetName().Version}");
                configurator.StartAutomatically();

                // The three recovery actions each restart the service with no delay, OnCrashOnly
                // limits them to crashes, and the failure count resets after seven days.
                configurator.EnableServiceRecovery(r =>
                {
                    r.RestartService(0);
                    r.RestartService(0);
                    r.RestartService(0);
                    r.OnCrashOnly();
                    r.SetResetPeriod(7);
                });
            }
        );
        }
    }
}
