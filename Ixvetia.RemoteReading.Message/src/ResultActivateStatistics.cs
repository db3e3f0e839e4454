using System.Runtime.Serialization;

namespace Ixvetia.RemoteReading.Message
{
   /// <summary>
   /// Result of the activated statistics
   /// </summary>
	[DataContract]
	public class ResultActivateStatistics : ResultMessage
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ResultActivateStatistics"/> class.
		/// </summary>
		public ResultActivateStatistics()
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
			// Results are routed through ISchedulerResultVisitor. A visitor lacking that interface
			// makes the cast throw InvalidCastException.
			return ((ISchedulerResultVisitor)visitor).VisitResultActivateStatistics(this, param);
		}

	}
}
