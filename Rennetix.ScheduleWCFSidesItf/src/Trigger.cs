using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using log4net;

namespace Rennetix.ScheduleWCFSidesItf
{
	/// <summary>
	/// Trigger is a mother class.
	/// It is used to proceed each trigger you can have
	/// management / definition of trigger (condition)
	/// </summary>
	[DataContract]
	public abstract class Trigger : ICloneable
	{
		private static ILog _loggerTask = LogManager.GetLogger("SchedulerEngine");

		public abstract bool IsVerified();
		public abstract DateTime NextSupposedOccurency();
		public abstract object Clone();

		/// <summary>
		/// Constructor
		/// </summary>
		protected Trigger()
		{
		}

		/// <summary>
		/// Trigger Copy constructor
		/// </summary>
		/// <param name="trigger"></param>
		protected Trigger(Trigger trigger)
		{
			// The copy carries LastOccurency over, so a cloned trigger keeps its fire history.
			LastOccurency = trigger.LastOccurency;
			OneShot = trigger.OneShot;
			Delay = trigger.Delay;
		}

		protected Trigger(bool isOneShot)
			: this(isOneShot, new TimeSpan())
		{
		}

		protected Trigger(bool isOneShot, TimeSpan delayTime)
		{
			OneShot = isOneShot;
			Delay = delayTime;
			LastOccurency = DateTime.MinValue;
		}

		[DataMember] public DateTime LastOccurency { get; set; }

		/// <summary>
		/// If the trigger must be without persistant consideration, it's a simple or double shot,
		/// onyl at the launch
		/// </summary>
		[DataMember] public bool OneShot { get; set; }

		/// <summary>
		/// To give a delay after an "IsVerified" condition is checked
		/// </summary>
		[DataMember] public TimeSpan Delay { get; set; }

		/// <summary>
		/// method to update trigger properties, it should be inherited 
		/// </summary>
		public virtual void TriggerHasBeenActivated()
		{
			// Records the activation time; the date-based triggers use it to decide whether to
			// fire again.
			this.LastOccurency = DateTime.Now;
			_loggerTask.DebugFormat("LastOccurency:{0:dd/MM/yyyy HH:mm:ss:fff}", LastOccurency);
		}

		/// <summary>
		/// Method to group action to the same trigger
		/// </summary>
		public virtual IEnumerable<IGrouping<Trigger, ActionConfig>> GroupByTrigger(IEnumerable<TaskConfig> tasks)
		{
			// Groups by Trigger equality, which is reference equality unless a subclass overrides
			// it.
			return tasks.ToLookup(task => task.Trigger, task => task.Action);
		}

		public override string ToString()
		{
			return string.Format("{0}::OneShot={1}::Delay={2}", GetType().Name, OneShot, Delay);
		}
	}
}
