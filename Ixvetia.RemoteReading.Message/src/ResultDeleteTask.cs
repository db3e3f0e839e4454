using System.Runtime.Serialization;

namespace Ixvetia.RemoteReading.Message
{
   /// <summary>
   /// Result of the task deletion
   /// </summary>
	[DataContract]
	public class ResultDeleteTask : ResultMessage
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ResultDeleteTask"/> class.
		/// </summary>
		public ResultDeleteTask(): base()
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
			// Carries only the inherited Result. The visitor must implement
			// ISchedulerResultVisitor or the cast throws.
			return ((ISchedulerResultVisitor)visitor).VisitResultDeleteTask(this, param);
		}
	}
}
