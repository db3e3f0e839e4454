/*
 * Fires once, at the first check at or after StartDate, and after that reports no further time.
 * IsVerified also needs LastOccurency to be no later than StartDate, and TriggerHasBeenActivated
 * breaks that by setting LastOccurency to the firing time.
 */
using System;
using System.Runtime.Serialization;

namespace Rennetix.ScheduleWCFSidesItf
{
	/// <summary>
	/// You can wait a startdate to go
	/// </summary>
	[DataContract]
	public class StartDateTrigger : Trigger
	{
		[DataMember] public DateTime StartDate { get; set; }

		public StartDateTrigger()
			: base()
		{
		}

		public StartDateTrigger(StartDateTrigger trigger)
			: base(trigger)
		{
			StartDate = trigger.StartDate;
		}

		public StartDateTrigger(DateTime dt, bool oneShot)
			: base(oneShot)
		{
			StartDate = dt;
		}

		public override bool IsVerified()
		{
			bool verified = false;
			// Example: with StartDate 10:00 and LastOccurency MinValue, a check at 10:00:05
			// passes; activation sets LastOccurency to 10:00:05, so later checks fail.
			if (DateTime.Now >= StartDate && LastOccurency <= StartDate)
				verified = true;
			return verified;
		}

		public override DateTime NextSupposedOccurency()
		{
			DateTime next;
			// From StartDate on this is MaxValue, whether or not the trigger has fired.
			if (DateTime.Now >= StartDate)
				next = DateTime.MaxValue;
			else
				next = StartDate;
			return next;
		}

		public override string ToString()
		{
			return string.Format("{0}::StartDate={1}", base.ToString(), StartDate);
		}

		public override object Clone()
		{
			return new StartDateTrigger(this);
		}
	}

}
