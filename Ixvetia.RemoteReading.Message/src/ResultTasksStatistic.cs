using Ixvetia.RemoteReading.Dto;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Ixvetia.RemoteReading.Message
{
   /// <summary>
   /// Result of the tasks statistics
   /// </summary>
	[DataContract]
	public class ResultTasksStatistic : ResultMessage
	{

		/// <summary>
		/// Initializes a new instance of the <see cref="ResultTasksStatistic"/> class.
		/// </summary>
		public ResultTasksStatistic()
			: base()
		{
		}

		/// <summary>
		/// Gets or sets the message's argument TasksStatistic.
		/// </summary>
		/// <value>The tasks.</value>
		[DataMember]
		public IList<TaskStatisticDto> TaskStatistic { get; set; }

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
			// TaskStatistic is never initialised by the constructor and stays null until set.
			// Handlers should check it before enumerating.
			return ((ISchedulerResultVisitor)visitor).VisitResultTasksStatistic(this, param);
		}
	}
}
