using Ixvetia.RemoteReading.Dto;
using System.Runtime.Serialization;

namespace Ixvetia.RemoteReading.Message
{
	/// <summary>
	/// Request to get the services defined in the RSS software alarm definition file.
	/// </summary>
	public class RequestGetSoftAlarmsServices : RequestMessage
	{
        /// <summary>
        /// Initializes a new instance of the <see cref="RequestGetSoftAlarmsServices"/> class.
        /// </summary>
        public RequestGetSoftAlarmsServices()
        {
        }

		/// <summary>
		/// Initializes a new instance of the <see cref="RequestGetSoftAlarmsServices"/> class.
		/// </summary>
		/// <param name="client">The client.</param>
		public RequestGetSoftAlarmsServices(ClientDto client) : base(client)
		{
			// Only this constructor initialises FilePath to an empty string. The parameterless
			// constructor leaves it null, so handlers reading it must allow both.
			FilePath = string.Empty;
		}

		/// <summary>
		/// Gets or sets the file path of the software alarm definition file.
		/// </summary>
		/// <value>
		/// The file path.
		/// </value>
		[DataMember]
		public string FilePath
		{
			get;
			set;
		}

		/// <summary>
		/// Accept the specified visitor.
		/// </summary>
		/// <param name="visitor">The visitor.</param>
		/// <param name="param">The parameter.</param>
		/// <returns>
		/// The generic response object
		/// </returns>
		public override object Accept(IMessageVisitor visitor, object param)
		{
			return null;
		}
	}
}
