using System.Runtime.Serialization;

namespace Ixvetia.RemoteReading.Message
{
   /// <summary>
   /// Result of the planned task
   /// </summary>
	[DataContract]
	public class ResultAddTask : ResultMessage
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ResultAddTask"/> class.
		/// </summary>
		public ResultAddTask()
			: base()
		{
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
			// Carries no data beyond the inherited Result. The visitor must implement
			// ISchedulerResultVisitor or the cast throws.
			return ((ISchedulerResultVisitor)visitor).VisitResultAddTask(this, param);
		}
	}
}
