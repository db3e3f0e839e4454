using System.Runtime.Serialization;

namespace Ixvetia.RemoteReading.Message
{
   /// <summary>
   /// Class RequestTasksStatistic.
   /// </summary>
	[DataContract]
	public class RequestTasksStatistic : RequestMessage
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="RequestTasksStatistic"/> class.
		/// </summary>
		public RequestTasksStatistic()
			: base()
		{
		}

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
			// RasIP is the only field this request adds and stays null unless set. The visitor
			// must implement ISchedulerRequestVisitor.
			return ((ISchedulerRequestVisitor)visitor).VisitRequestTasksStatistic(this, param);
		}
	}
}
