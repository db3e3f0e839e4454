using System.Runtime.Serialization;

namespace Ixvetia.RemoteReading.Message
{
   /// <summary>
   /// Result of the planned tasks
   /// </summary>
	[DataContract]
	public class ResultAddTasks : ResultMessage
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ResultAddTasks"/> class.
		/// </summary>
		public ResultAddTasks()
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
			// Carries only the inherited Result. The visitor must implement
			// ISchedulerResultVisitor or the cast throws.
			return ((ISchedulerResultVisitor)visitor).VisitResultAddTasks(this, param);
		}
	}
}
