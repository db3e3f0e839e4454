using System;
using System.Runtime.Serialization;
using System.Threading;
using log4net;
using System.Xml.Serialization;

namespace Rennetix.ScheduleWCFSidesItf
{
	/// <summary>
	/// generic Task
	/// It is used to do action if the trigger (time) is matching one action. 
	/// </summary>
	[Serializable, DataContract]
	public class Task : TaskBase
	{
		#region Attributes

		private Timer m_timerNextExecution;
		private ILog m_log = LogManager.GetLogger(typeof(Task));

		private static ILog _loggerTask = LogManager.GetLogger("SchedulerEngine");

		/// <summary>
		/// The static counter is shared by all tasks and has no lock. NewId pre-increments, so the
		/// first id is 1, or existingMaxId plus 1 after InitIdGenFromExisting.
		/// </summary>
		static ulong m_IdGen = 0;
		bool m_disposed = false;
		bool m_toDispose = false;

		/// <summary> Task id generator </summary>
		static ulong NewId
		{
			get { return ++m_IdGen; }
		}

		public static void InitIdGenFromExisting(ulong existingMaxId)
		{
            m_IdGen = existingMaxId;
		}
		#endregion //Attributes

		#region Params

		public Task() : base()
		{
			// Created disabled, with a due time and period of -1; Start arms it.
			m_timerNextExecution = new Timer(NextExecutionTimerExpired,null,-1,-1);
		}

		public Task(ActionConfig param) : base(NewId, param)
		{
			m_timerNextExecution = new Timer(NextExecutionTimerExpired,null,-1,-1);
		}

		#endregion

		public DateTime LastOccurency {
			get{
				return this.Condition.LastOccurency;
			}
		}

		#region Methods

		public bool EvaluateAndExecute()
		{
            bool isDone = false;
			try 
			{
				if (!m_disposed && this.Condition.IsVerified())
				{
					_loggerTask.DebugFormat("The condition is verified. Action:{0}", Action);
					// The action is started before the trigger is marked, and completion is
					// reported later through the callback. An exception from StartNew therefore
					// leaves LastOccurency unchanged.
					this.ActionCode.StartNew(Action, this.cbOnActionCodeFinished);
					// This sets the trigger's LastOccurency, which the next-occurrence calculation
					// below depends on.
					this.Condition.TriggerHasBeenActivated();
                    isDone = true;
				}
				else
				{
					_loggerTask.WarnFormat("The condition is not verified. Action:{0}", Action);
				}
			}
			catch (Exception ex)
			{
				m_log.ErrorFormat("Unable to execute the task:{0}", ex);
                _loggerTask.ErrorFormat("Unable to execute the task:{0}", ex);
			}
            finally
            {
                _loggerTask.DebugFormat("End. Action:{0}", Action);
            }

            return isDone;
		}

        private void cbOnActionCodeFinished(bool isOk)
        {
            if (isOk)
            {
                this.LastExecutionOk = DateTime.Now;
            }

            // Notify to the upper level, the task has been executed
            NotifyTaskExecutedEvent();
        }

		/// <summary>
		/// Method trigger when the NextExecutionTimer is expired
		/// </summary>
		/// <param name="param"> not use </param>
		protected override void NextExecutionTimerExpired(object param)
		{
			base.NextExecutionTimerExpired(param);

			// A thread's name can be set once; a reused pool thread keeps its first one.
			if (Thread.CurrentThread.Name == null)
				Thread.CurrentThread.Name = string.Format("{0:00}.Task{1:00}",
					Thread.CurrentThread.ManagedThreadId, Id);
			// Locking on this serializes the timer callback with Update and DisposeMe.
			lock (this)
			{
				_loggerTask.DebugFormat("NextExecutionTimerExpired::Action={0}", Action);
				try
				{
					if (!m_disposed)
					{
						if (!m_toDispose)
						{
							// Execute
							this.EvaluateAndExecute();

							// Update Timer
							TimeSpan nextTime = this.NextTime;
							// A result of MaxValue means the trigger will not fire again, so the
							// timer is left disarmed.
							if (!NextSupposedOccurrency.Equals(DateTime.MaxValue))
							{
								m_log.DebugFormat("Next Expiration::Time={0}::Action={1}", nextTime, Action);
								_loggerTask.DebugFormat("Next Expiration::Time={0}::Action={1}", nextTime, Action);
								// A one-shot timer that is re-armed after every run, so runs never
								// overlap through the period.
								m_timerNextExecution.Change(nextTime, TimeSpan.FromMilliseconds(-1));
							}
							else
							{
								m_log.WarnFormat("Next Expiration in Never::Action={0}", Action.ActionType);
								_loggerTask.WarnFormat("Next Expiration in Never::Action={0}", Action.ActionType);
							}
						}
						else
						{
							_loggerTask.WarnFormat("Task to disposed. Action:{0}", Action);
							DisposeMe();
						}
					} // end disposed
					else
					{
						_loggerTask.WarnFormat("Task disposed. Action:{0}", Action);
					}
				}// end try
				catch (Exception ex)
				{
					m_log.ErrorFormat("Unable to execute this task::{0}", ex);
					_loggerTask.ErrorFormat("Unable to execute this task:{0}", ex);
				}
			}// end lock
		}

		/// <summary>
		/// Return the next time in timespan form
		/// </summary>
		private TimeSpan NextTime
		{
			get
			{
				// A past due time is clamped to zero so that Timer.Change never receives a
				// negative span. Example: 5 seconds overdue gives 0 ms. A far due time is
				// clamped to Int32.MaxValue ms; the timer then wakes early and re-arms.
				TimeSpan next = NextSupposedOccurrency - DateTime.Now;
				if (next.TotalMilliseconds < 0)
				{
					next = TimeSpan.FromMilliseconds(0);
				}
				else if (next.TotalMilliseconds > int.MaxValue)
				{
					next = TimeSpan.FromMilliseconds(int.MaxValue);
				}
				return next;
			}
		}

		public DateTime NextSupposedOccurrency
		{
			get
			{
				if (this.Condition == null) {
					_loggerTask.WarnFormat("Begin NextSupposedOccurrency. Condition is null");
				}
				else {
					_loggerTask.DebugFormat("Begin NextSupposedOccurrency. Condition::{0}", Condition.ToString());
				}
				// Logging handles a null Condition, but this call still throws
				// NullReferenceException in that case.
				return this.Condition.NextSupposedOccurency();
			}
		}

		/// <summary>
		/// Method to Start to calculate when the task must be executed
		/// </summary>
		public override void Start()
		{
			base.Start();
			// Enables the timer
			m_timerNextExecution.Change(0, -1);
		}

		/// <summary>
		/// Method to update the trigger condition, it could be for people to change the action time for example.
		/// </summary>
		public override void Update(Trigger condition)
		{
			_loggerTask.InfoFormat("Update task Trigger. Action:{0}, New trigger info::{1}", Action,condition);
			lock (this)
			{
				this.Condition = condition;
				m_timerNextExecution.Change(NextTime, TimeSpan.FromMilliseconds(-1));
			}
		}

		/// <summary>
		/// Method to Stop to calculate when the task must be executed
		/// </summary>
		public override void Stop()
		{
			_loggerTask.InfoFormat("Stop task. Action:{0}", Action);
			base.Stop();
			// Stop only flags the task; the timer is disposed on its next expiry inside the
			// callback.
			m_toDispose = true;
			if (this.ActionCode != null)
			{
				this.ActionCode.Stop(this.Action);
			}
		}

		/// <summary>
		/// Disposes the resource and other one who want to...
		/// </summary>
		protected void DisposeMe()
		{
			lock (this)
			{
				_loggerTask.WarnFormat("DisposeMe. Action:{0}", Action);
				// The timer is disarmed before Dispose, and m_disposed then blocks any callback
				// still queued.
				this.m_timerNextExecution.Change(-1, -1);
				this.m_timerNextExecution.Dispose();
				m_disposed = true;
			}
		}

		#endregion Methods
	}
}
