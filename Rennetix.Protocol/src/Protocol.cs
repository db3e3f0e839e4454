using System;
using log4net;
using System.Runtime.Serialization;
using Rennetix.Driver;
using Rennetix.Services;

namespace Rennetix.Protocol
{
	/// <summary>
	/// Base for device protocols; all link and unlink work is delegated to the driver given at
	/// construction.
	/// </summary>
	[DataContract]
	public abstract class Protocol
	{
		private static ILog s_loggerSupervisor = LogManager.GetLogger("Ixvetia.Supervisor");
		private static readonly ILog m_log = LogManager.GetLogger(typeof(Protocol));
		Driver.Driver m_Driver = null;
		/// <summary>
		/// Starts true, so IsReady reads true before any state change is reported.
		/// </summary>
		bool? m_isReady = true;

		[DataMember]
		public ProtoCfg Config {get; set;}

		/// <summary>
		/// The driver is stored as given; Connect and Disconnect dereference it without a check.
		/// </summary>
		protected Protocol(Driver.Driver driver)
		{
			m_Driver = driver;
		}

		public virtual bool Connect()
		{
			return m_Driver.Connect();
		}

		public virtual void Disconnect()
		{
			m_Driver.Disconnect();
		}

		/// <summary>
		/// Gets a value indicating whether this instance is ready.
		/// </summary>
		/// <value><c>true</c> if this instance is ready; otherwise, <c>false</c>.</value>
		[DataMember]
		public bool IsReady
		{
			// A null backing value reads as not ready.
			get { return m_isReady.HasValue ? m_isReady.Value : false;}
			protected set {
				// Logs only on a real transition, so repeated sets with the same state stay
				// silent.
				if (m_isReady != value)
				{
					m_isReady = value;
					if (value)
					{
						m_log.InfoFormat("Protocol Device connected {0}, Driver={1}", DisplayName, Driver);
					}
					else
					{
						m_log.InfoFormat("Protocol Device disconnected {0}, Driver={1}", DisplayName, Driver);
					}
				}
			}
		}

		[DataMember]
		public string DisplayName {get; set;}

		[DataMember]
		public Rennetix.Driver.Driver Driver {
			get { return m_Driver;}
			internal set {m_Driver = value;}
		}
		/// <summary>
		/// Forced read that the concrete protocol must implement; parameter config and cache
		/// argument are optional.
		/// </summary>
		public abstract ICmdResult ReadServiceForced(string s_dev_name, ServiceCfg service_config, ParameterCfg parameter_config=null, Object cache_param=null);

		public abstract ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, IProtoValue value, Object cache_param=null);

		/// <summary>
		/// Checks if the driver object is not null and then checks if is connected.
		/// </summary>
		/// <returns>the status of the protocol driver</returns>
		/// <value><c>true</c> if the driver is connected; otherwise, <c>false</c>.</value>
		public abstract bool IsConnected { get; }

	}
}
