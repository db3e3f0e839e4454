/*
 * Repeats an action every Frequency after StartDate, but holds back the first firings through a
 * private three-step state. The first IsVerified call only moves Unstarted to Starting. The next
 * call moves to Started, and from then on the trigger is verified once LastOccurency plus
 * Frequency has passed. NextSupposedOccurency reads the same state, so the order of IsVerified and
 * NextSupposedOccurency calls decides the times it reports. Task drives both: it evaluates the
 * trigger, then asks for the next time to re-arm its timer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Runtime.Serialization;
using log4net;
using System.Xml.Serialization;

namespace Rennetix.ScheduleWCFSidesItf
{
	/// <summary>
	/// Trigger very safe because you have launchpoint (startDate) and frequency
	/// </summary>
	[Serializable, DataContract, Export(typeof (Trigger))]
	public class CyclicFreqTrigger : StartDateTrigger
	{
		private static ILog _loggerTask = LogManager.GetLogger("SchedulerEngine");

		private enum TriggerState
		{
			Unstarted, //at creation, you haven't launch first time
			Starting, //when initilazing data, first launch. 
			Started, //the data are initializer, you can calculate the next launch.
		} ;

		/// <summary>
		/// Not copied by the copy constructor, so a Clone always restarts at Unstarted.
		/// </summary>
		private TriggerState _state = TriggerState.Unstarted;

		public CyclicFreqTrigger(CyclicFreqTrigger trigger)
			: base(trigger)
		{
			Frequency = trigger.Frequency;
		}

		public CyclicFreqTrigger()
			: base(DateTime.Now, false)
		{
		}

		/// <summary>
		/// new DateTime() is DateTime.MinValue, so StartDate never blocks this trigger.
		/// </summary>
		public CyclicFreqTrigger(TimeSpan frequency)
			: this(frequency, new DateTime())
		{
		}

		public CyclicFreqTrigger(TimeSpan frequency, DateTime dt)
			: base(dt, false)
		{
			Frequency = frequency;
		}

		[XmlIgnore][DataMember] public TimeSpan Frequency { get; set; }

		/// <summary>
		/// Carries Frequency through XML, which ignores Frequency itself. For example, "01:30:00"
		/// gives 90 minutes, and text that TimeSpan.Parse rejects throws FormatException.
		/// </summary>
		public string FrequencyString
		{
			get { return Frequency.ToString(); }
			set { Frequency = TimeSpan.Parse(value); }
		}

		public override bool IsVerified()
		{
			bool verified = false;
			var now = DateTime.Now;
			// Computed before _state changes below, so it reflects the previous state. On the
			// second call the state is still Starting, the value is 10 to 119 seconds ahead of
			// now, and that call also returns false.
			DateTime nextSupposedOccurency = NextSupposedOccurency();
			if (_state == TriggerState.Unstarted)
			{
				_loggerTask.Info(" Not verified because TriggerState.Unstarted");
				_state = TriggerState.Starting;
			}
			else
			{
				_state = TriggerState.Started;
				if (DateTime.Now > StartDate)
				{
					if (nextSupposedOccurency <= now)
					{
						verified = true;
					}
					else
					{
						_loggerTask.InfoFormat(" Not verified because, nextSupposedOccurency::{0:dd/MM/yyyy HH:mm:ss:fff} > now::{1:dd/MM/yyyy HH:mm:ss:fff}",
							nextSupposedOccurency, now);
					}
				}
				else
				{
					_loggerTask.InfoFormat(" Not verified because, DateTime.Now::{0:dd/MM/yyyy HH:mm:ss:fff} <= startDate::{1:dd/MM/yyyy HH:mm:ss:fff}",
						now, StartDate);
				}
			}

			return verified;
		}

		public override DateTime NextSupposedOccurency()
		{
			DateTime next;
			switch (_state)
			{
				case TriggerState.Unstarted:
					next = DateTime.MinValue;
					break; //it's just for the first and null it's not possible	
				case TriggerState.Starting:
					// Random.Next excludes its upper bound, so the delay is 10 to 119 seconds,
					// drawn from a new Random on each call.
					next = DateTime.Now.AddSeconds(new Random().Next(10, 120));
					break; //next is undefined at the moment, but seriously not null. 
				//automatic breaking down if state == start
				case TriggerState.Started:
				default:
					// LastOccurency starts at DateTime.MinValue, so the first Started value lies
					// far in the past, Task clamps the wait to zero, and the next check passes.
					// Once LastOccurency is, say, 10:00, a Frequency of 00:15:00 gives 10:15.
					next = LastOccurency.Add(Frequency);
					break;
			}
			LogManager.GetLogger("SchedulerEngine")
				.DebugFormat("LastOccurency::{0:dd/MM/yyyy HH:mm:ss:fff}, Frequency::{1} => NextSupposedOccurency::{2:dd/MM/yyyy HH:mm:ss:fff}",
					LastOccurency, Frequency, next);
			return next;
		}

		public override IEnumerable<IGrouping<Trigger, ActionConfig>> GroupByTrigger(IEnumerable<TaskConfig> tasksConfig)
		{
			// Uses CyclicFreqTriggerEqualityComparer rather than the default reference equality
			// that the base ToLookup applies to triggers.
			return tasksConfig.GroupBy(task => task.Trigger, task => task.Action, new CyclicFreqTriggerEqualityComparer());
		}

		public override string ToString()
		{
			return string.Format("{0}::Frequency={1}", base.ToString(), Frequency);
		}

		public override object Clone()
		{
			return new CyclicFreqTrigger(this);
		}
	}
}
