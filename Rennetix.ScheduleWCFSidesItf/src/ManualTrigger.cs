using System;
using System.ComponentModel.Composition;
using System.Runtime.Serialization;

namespace Rennetix.ScheduleWCFSidesItf
{
	/// <summary>
	/// This trigger is for Manual, it does not fire until you want, you have to invoke "TriggerHasBeenActivated()" manually
	/// </summary>
	[Serializable, DataContract, Export(typeof (Trigger))]
	public class ManualTrigger : StartDateTrigger
	{
		public ManualTrigger(ManualTrigger trigger)
			: base(trigger)
		{
		}

		public ManualTrigger()
			: base(DateTime.Now, false)
		{
		}

		public ManualTrigger(DateTime startDate)
			: base(startDate, false)
		{
		}

		public override bool IsVerified()
		{
			// This fires only while LastOccurency is still MinValue, so it fires at most once per
			// instance.
			return base.IsVerified() && LastOccurency == DateTime.MinValue;
		}

		public override DateTime NextSupposedOccurency()
		{
			DateTime next;
			// Before the first run the next occurrence is the start date; after it, MaxValue means
			// never.
			if (LastOccurency == DateTime.MinValue)
				next = StartDate;
			else
				next = DateTime.MaxValue;
			return next;
		}

		public override object Clone()
		{
			return new ManualTrigger(this);
		}
	}
}
