using System;
using System.Runtime.Serialization;

namespace Rennetix.ScheduleWCFSidesItf
{
	/// <summary>
	/// A Task Config is equal to one Trigger and one Action
	/// </summary>
	[DataContract]
	public class TaskConfig
	{
		/// <summary>
		/// Both arguments are stored as given, and no copy is made.
		/// </summary>
		public TaskConfig(Trigger trigger, ActionConfig action)
		{
			Trigger = trigger;
			Action = action;
		}

		[DataMember] public Trigger Trigger { get; set; }
		[DataMember] public ActionConfig Action { get; set; }
	}
}
