using System.Runtime.Serialization;

namespace Ixvetia.RemoteReading.Message
{
   /// <summary>
   /// Class RequestActivateStatistics.
   /// </summary>
	[DataContract]
	public class RequestActivateStatistics: RequestMessage
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="RequestActivateStatistics"/> class.
		/// </summary>
		public RequestActivateStatistics()
			: base()
		{
		}

		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="RequestActivateStatistics"/> is activate.
		/// </summary>
		/// <value><c>true</c> if activate; otherwise, <c>false</c>.</value>
		[DataMember]
		public bool Activate { get; set; }

		/// <summary>
		/// Gets or sets the remote access server IP address.
		/// </summary>
		/// <value>The ras ip.</value>
		[DataMember]
		public string RasIP { get; set; }

		/// <summary>
		/// Accept the specified visitor.
		/// </summary>
		/// <param name="visitor">The visitor.</param>
		/// <param name="param">The parameter.</param>
		/// <returns>The genric response object.</returns>
		public override object Accept(IMessageVisitor visitor, object param)
		{
			// Routes to the scheduler request handler. A visitor that does not implement
			// ISchedulerRequestVisitor makes the cast throw InvalidCastException. Activate and
			// RasIP default to false and null when not set.
			return ((ISchedulerRequestVisitor)visitor).VisitRequestActivateStatistics(this, param);
		}
	}
}
