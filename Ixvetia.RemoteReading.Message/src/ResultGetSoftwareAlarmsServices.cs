using System.Collections.Generic;
using System.Runtime.Serialization;
using Ixvetia.RemoteReading.Dto;

namespace Ixvetia.RemoteReading.Message
{
	/// <summary>
	/// Message with the alarms retrieved form the software alarm definition file.
	/// </summary>
	[DataContract]
	public class ResultGetSoftwareAlarmsServices : ResultMessage
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ResultGetSoftwareAlarmsServices"/> class.
		/// </summary>
		public ResultGetSoftwareAlarmsServices()
		{
			// The list starts empty, so a result with no alarms is an empty list rather than null.
			// A deserialized message may still hold null if the sender sent none.
			Alarms = new List<AlarmDefinitionDto>();
		}
		/// <summary>
		/// Gets or sets all the the alarms definition dtos that define the software alarms and that are present in the software alarm definition file.
		/// </summary>
		/// <value>
		/// The alarms.
		/// </value>
		[DataMember]
		public List<AlarmDefinitionDto> Alarms { get; set; }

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
			// The visitor must implement ISchedulerResultVisitor; otherwise the cast throws
			// InvalidCastException.
			return ((ISchedulerResultVisitor)visitor).VisitResultGetSoftwareAlarmsServices(this, param);
		}
	}
}
