using log4net;
using Rennetix.ConcentratorWCFSvc;
using Rennetix.MqttService;
using System;
using System.ServiceModel;
using System.Threading.Tasks;

namespace Rennetix.ConcentratorWCFSvc
{
	public class Application
	{
		private static readonly ILog _logger = LogManager.GetLogger(typeof(Program));
		internal static ServiceHost _serviceHost = null;

		public Application()
		{
		}

		/// <summary>
		/// Start the service
		/// </summary>
		public void Start()
		{
			// Runs on a worker task so Topshelf's start callback returns at once; a startup
			// failure is only logged and the service still reports as started.
			_ = Task.Run(() =>
			{
				_logger.Warn("Start DCS");

				try
				{
					// The service is built here and handed to the host, so it starts with the host
					// and is stopped (disposed) with it: Mono's host neither builds a single
					// instance before the first call nor disposes it on close.
					_serviceHost = new ServiceHost(new ConcWCFService());
					_serviceHost.Open();

					_logger.Warn("Start MQTT Service Manager");
					ServiceManagerMQTT.Instance.Start();
					_logger.Warn("Start MQTT Service Manager done");

					_logger.Warn("Start DCS done");
				}
				catch (Exception ex)
				{
					_logger.ErrorFormat("Error while Starting service : {0}", ex.Message);
				}
			});
		}

		/// <summary>
		/// Stop the service
		/// </summary>
		public void Stop()
		{
			try
			{
				_logger.Warn("Stop DCS");
				// Stays null if start failed or never ran, so stopping is still allowed.
				if (_serviceHost != null)
				{
					_logger.Warn("Stop WCF communication");
					if (_serviceHost.State != CommunicationState.Closed)
					{
						_serviceHost.Close();
					}
					((IDisposable)_serviceHost).Dispose();
					(_serviceHost.SingletonInstance as IDisposable)?.Dispose();
					_logger.Warn("Stop WCF communication done");
				}
				_serviceHost = null;

				// The messaging manager is stopped after the web host, and is skipped if closing
				// the host throws.
				_logger.Warn("Stop MQTT Service Manager");
				ServiceManagerMQTT.Instance.Stop();
				_logger.Warn("Stop MQTT Service Manager done");

				_logger.Warn("Stop DCS done");
			}
			catch (Exception ex)
			{
				_logger.ErrorFormat("Error while Stoping service : {0}", ex.Message);
			}
		}
	}
}
