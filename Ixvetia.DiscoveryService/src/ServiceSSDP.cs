/*
 * Runs the auto-discovery service as a Windows service through Topshelf. Main configures log4net
 * and registers AutoDiscoveryServer with start and stop hooks, the local system account, automatic
 * start and crash-only recovery. Start brings the parts up in a fixed order: logger client,
 * diagnostic member, WCF host, MQTT controller and then the discovery manager. Stop tears them
 * down and stops the logger client last, after its final log line.
 */
using System;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Threading.Tasks;
using Ixvetia.Framework.Communities;
using Ixvetia.Framework.Communities.Diagnostic;
using Ixvetia.Framework.Communities.Diagnostic.Strategies;
using Ixvetia.Framework.Logger;
using Ixvetia.Framework.Logger.Client;
using Ixvetia.Framework.Logger.Log4net;
using log4net;
using Rssdp;
using Topshelf;

namespace Ixvetia.DiscoveryService
{
	[ServiceContract]
	public interface IAutoDiscoveryService
	{
		/// <summary>
		/// GET on v1/discovery/devices returns a DiscoveryResultMessage as JSON without a wrapper
		/// element.
		/// </summary>
		[WebGet(BodyStyle = WebMessageBodyStyle.Bare,
			RequestFormat = WebMessageFormat.Json,
			ResponseFormat = WebMessageFormat.Json,
			UriTemplate = "v1/discovery/devices")]
		[OperationContract]
		DiscoveryResultMessage AutoDiscovery();
	}

	public class AutoDiscoveryServer
	{
		/// <summary>
		/// Keyed to Program's type, so these entries appear under that logger name.
		/// </summary>
		private static log4net.ILog _log = LogManager.GetLogger(typeof(Program));

		private DiagnosticCommunityMember _diagnostic =
			new DiagnosticCommunityMember(
				new DefaultDiagnosticCommunityMemberStrategy(Assembly.GetExecutingAssembly(), "auto-discovery"));

		private ServiceHost _autoDiscoverySvcHost = null;

		public AutoDiscoveryServer()
		{
		}


		public void Start()
		{
			// Startup runs on a background task so the service host's start call returns at once;
			// errors in this task are logged and end the process so service recovery can restart it.
			Task.Run(() =>
			{
				// Sender is set before Start, so the client starts under this service's name.
				LoggerClient.Instance.Sender = "auto-discovery";
				LoggerClient.Instance.Start();

				_diagnostic.Start();
				StartWcfService();
				ServiceManagerMQTT.Instance.Start();

				AutoDiscoveryManager.Instance.Start();

				DiscoveryServiceLogger.Instance.Info("AutoDiscovery services started.");
			}).ContinueWith(t =>
			{
				DiscoveryServiceLogger.Instance.Error("AutoDiscovery services start error", t.Exception);
				Environment.Exit(1);
			}, TaskContinuationOptions.OnlyOnFaulted);
		}

		public void Stop()
		{
			// A failing step skips the steps after it, including stopping the logger client. The
			// error is logged and not rethrown.
			try
			{
				_diagnostic.Stop();
				StopWcfService();
				ServiceManagerMQTT.Instance.Stop();
				AutoDiscoveryManager.Instance.Stop();

				DiscoveryServiceLogger.Instance.Info("AutoDiscovery services stopped.");

				LoggerClient.Instance.Stop();
			}
			catch (Exception ex)
			{
				DiscoveryServiceLogger.Instance.Error($"AutoDiscovery services stopped error", ex);
			}
		}

		private void StartWcfService()
		{
			// No base addresses are passed, so the endpoints come from the application's
			// configuration.
			_autoDiscoverySvcHost = new ServiceHost(typeof(AutoDiscoveryService));
			_autoDiscoverySvcHost.Open();

			_log.Debug("AutoDiscovery webservice hosted.");
		}

		private void StopWcfService()
		{
			if (_autoDiscoverySvcHost != null)
			{
				_autoDiscoverySvcHost.Close();
				// Clearing the field makes a second Stop skip the close.
				_autoDiscoverySvcHost = null;

				_log.Debug("AutoDiscovery webservice stopped.");
			}
		}
	}

	public class Program
	{
		public static void Main()
		{
			log4net.Config.XmlConfigurator.Configure();
			HostFactory.Run(x =>
			{
				x.Service<AutoDiscoveryServer>(s =>
				{
					s.ConstructUsing(name => new AutoDiscoveryServer());
					s.WhenStarted(tc => tc.Start());
					s.WhenStopped(tc => tc.Stop());
				});
				x.RunAsLocalSystem();
				x.SetServiceName($"Ixvetia.AutoDiscovery.SSDP");
				x.SetDisplayName($"Ixvetia AutoDiscovery SSDP");
				x.SetDescription(
					$"Ixvetia AutoDiscovery SSDP Service {Assembly.GetExecutingAssembly().GetName().Version}");
				x.StartAutomatically();
				// Up to three restarts, each with no delay in minutes, only after a crash. The
				// failure count resets after 7 days.
				x.EnableServiceRecovery(r =>
				{
					r.RestartService(0);
					r.RestartService(0);
					r.RestartService(0);
					r.OnCrashOnly();
					r.SetResetPeriod(7);
				});
			});
		}
	}
}
