using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Text;
using log4net;
using Rennetix.ServerItExchange.Scheduler.Service;
using Rennetix.ServerItExchange.Scheduler.Service.Strategies.Publish;
using Fenvovio.ServerIT.Services.InputFacade;

namespace Rennetix.ServerItExchange.Scheduler.Service.Strategies.Publish
{
	/// <summary>
	/// Publish data to ServerIT via InputFacade
	/// </summary>
	class PublishToInputFacade : DataPublicationStrategy
	{
        public static readonly string ServiceName = "IXVETIA-DCS";
		private const string S_LOCAL_IP_ADDRESS = "localhost";

        /// <summary>
        /// Singleton instance
        /// </summary>
        public static PublishToInputFacade Instance
        {
            get
            {
                return s_singleton;
            }
        }

        private static PublishToInputFacade s_singleton = new PublishToInputFacade();

		ILog _logger = LogManager.GetLogger(typeof(PublishToInputFacade));

		private PublishToInputFacade()
		{
		}

		/// <summary>
		/// Proceed to input facade ws call to publish value to ServerIT
		/// </summary>
		/// <param name="records">List data to publish to insert</param>
		/// <param name="actionConfig"></param>
		/// <returns></returns>
		public override bool Publish(List<DataRecordByRef> records, ActionConfigServiceServerItBase actionConfig)
		{
			var returnValue = false;

			DataRecordClient proxyClient = null;
			long timeSpan = 0;
			var timeStamp = default(DateTime);
			// Created before the try, so a null proxy from a failed creation throws inside the try
			// and is handled by the general catch.
			proxyClient = CreateDataRecordProxy(actionConfig.ServerItAddress); // Inits input proxy
			try
			{
				// Timestamps are converted before the call and the records are changed in place.
				UpdateRecordTimestamp(records);
				timeStamp = DateTime.Now;

				string log = Watch(ref timeSpan, () => proxyClient.InsertDataSamplesByRef(ServiceName, records.ToList()).ToString());

				TreatEndDataInsert(null, timeStamp, timeSpan, records);

				returnValue = true;
			}
			catch (FaultException<OperationFault> exception)
			{
				TreatEndDataInsert(exception.Message, timeStamp, timeSpan, records);
				Log(exception);
				// An operation fault still returns true, so the caller does not treat these
				// records as unsent. System faults and other exceptions return false.
				returnValue = true;
			}
			catch (FaultException<SystemFault> exception)
			{
				TreatEndDataInsert(exception.Message, timeStamp, timeSpan, records);
				Log(exception, records);
			}
			catch (Exception exception)
			{
				TreatEndDataInsert(exception.Message, timeStamp, timeSpan, records);
				_logger.Error(exception.Message);
			}
			finally
			{
				// A faulted channel is not closed, because Close on a faulted WCF channel throws.
				if(proxyClient != null && proxyClient.State != CommunicationState.Faulted)
				{
					proxyClient.Close();
				}
			}

			return returnValue;
		}

		/// <summary>
		/// Create DataRecordClient Proxy client
		/// </summary>
		/// <param name="serverItAddress">ServerIT Address given in settings</param>
		/// <returns>DataRecordClient, or null if its creation failed</returns>
		private DataRecordClient CreateDataRecordProxy(String serverItAddress)
		{
			DataRecordClient proxyClient;

			try
			{
				proxyClient = new DataRecordClient();
				String uri = proxyClient.Endpoint.Address.Uri.ToString();

				// The configured endpoint's "localhost" is replaced with the configured address.
				// An empty address or "." keeps the endpoint as it is.
				if (serverItAddress.IsNullOrEmpty() == false
					&& uri.Contains(S_LOCAL_IP_ADDRESS) == true
					&& serverItAddress != ".")
				{
					uri = uri.Replace(S_LOCAL_IP_ADDRESS, serverItAddress);
					proxyClient.Endpoint.Address = new EndpointAddress(uri);
				}
			}
			catch (Exception exception)
			{
				_logger.Error("Enable to create DataRecordClient",exception);
				proxyClient = null;
			}

			return proxyClient;
		}

		/// <summary>
		/// Log S2I message
		/// </summary>
		/// <param name="exception">Exception send by S2I</param>
		/// <param name="records">List of records that event trigger it</param>
		private void Log(FaultException<SystemFault> exception, List<DataRecordByRef> records)
		{
			_logger.ErrorFormat("Records={0}{1}{2}{3}", Environment.NewLine,
				records.ToString<DataRecordByRef>(Environment.NewLine + "\t",
				(record => DataPublicationStrategy.ToString(record))),
				Environment.NewLine, exception.Detail == null ? exception.ToString() : exception.Detail.Message);
		}

		/// <summary>
		/// Log S2I warning
		/// </summary>
		/// <param name="exception">Exception send by S2I</param>
		private void Log(FaultException<OperationFault> exception)
		{
			var result = new StringBuilder();
			exception.Detail.Messages.ForEach(error => result.Append(error));
			_logger.WarnFormat("General message ={0} {1}Detail message={2}", exception, Environment.NewLine, result);
		}
	}
}
