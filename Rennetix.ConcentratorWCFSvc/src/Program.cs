/*
 * Runs the program as a Windows service through Topshelf, which calls Application.Start on service
 * start and Stop on service stop, then passes Topshelf's exit code on as the process exit code.
 */
using log4net;
using Rennetix.ConcentratorWCFSvc;
using System;
using System.Reflection;
using Topshelf;

namespace Rennetix.ConcentratorWCFSvc
{
	internal class Program
	{
		private static readonly ILog s_logger = LogManager.GetLogger(typeof(Program));

		private static void Main(string[] args)
		{
			var exitCode = HostFactory.Run(configurator =>
			{
				configurator.Service<Application>(service =>
				{
					service.ConstructUsing(settings => new Application());
					service.WhenStarted(tc => tc.Start());
					service.WhenStopped(tc => tc.Stop());
				});

				configurator.RunAsLocalSystem();

				configurator.SetServiceName("Ixvetia.RAS.Device.Communication");
				configurator.SetDisplayName("Ixvetia RAS Device Communication");
				configurator.SetDescription($"Ixvetia RAS Device Communication Service {Assembly.GetExecutingAssembly().GetName().Version}");

				configurator.StartAutomatically();

				configurator.EnableServiceRecovery(r =>
				{
					// Each call sets the action for one successive failure, so the first three
					// failures each restart the service with zero delay.
					r.RestartService(0);
					r.RestartService(0);
					r.RestartService(0);
					r.OnCrashOnly();
					r.SetResetPeriod(7);
				});
			});

			// Converts the exit-code enum to its underlying integer so Environment.ExitCode can
			// take it.
			int exitCodeValue = (int)Convert.ChangeType(exitCode, exitCode.GetTypeCode());
			Environment.ExitCode = exitCodeValue;
		}

	}
}
