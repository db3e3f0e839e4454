using System;
using System.ComponentModel.Composition;
using System.Runtime.Serialization;

namespace Rennetix.ScheduleWCFSidesItf
{
	/// <summary>
	/// This trigger is fired when the program launch
	/// </summary>
	[Serializable, DataContract, Export(typeof (Trigger))]
	public class OneShotTrigger : Trigger
	{
		public OneShotTrigger(OneShotTrigger trigger)
			: base(trigger)
		{
		}

		public OneShotTrigger()
			: this(new TimeSpan())
		{
		}

		/// <summary>
		/// Only at App Start
		/// </summary>
		public OneShotTrigger(TimeSpan delay)
			: base(true, delay)
		{
		}

		/// <summary>
		/// Always verified, so each evaluation can fire it. NextSupposedOccurency puts the run Delay
		/// ahead of now until it has fired, and never after.
		/// </summary>
		public override bool IsVerified()
		{
			return true;
		}

		public override DateTime NextSupposedOccurency()
		{
			// Once fired, MaxValue means never, so the timer is not rescheduled.
			return LastOccurency == DateTime.MinValue ? DateTime.Now.Add(Delay) : DateTime.MaxValue;
		}

		public override object Clone()
		{
			return new OneShotTrigger(this);
		}
	}
}
