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
		/// Always verified, so each evaluation can fire it. NextSupposedOccurency pushes the next
		/// run Delay ahead of now.
		/// </summary>
		public override bool IsVerified()
		{
			return true;
		}

		public override DateTime NextSupposedOccurency()
		{
			// With a zero Delay the next occurrence is now, so the timer is rescheduled
			// immediately.
			return DateTime.Now.Add(Delay);
		}

		public override object Clone()
		{
			return new OneShotTrigger(this);
		}
	}
}
