/*
 * Keeps the shared list of TaskBase objects behind one ReaderWriterLock. TaskList, Any and
 * GetMaxId take the reader lock, while SetTaskList, AddTask and RemoveTask take the writer lock.
 * GetTask also takes the writer lock, so lookups exclude each other and all readers. Each acquire
 * waits at most MAX_WAIT_MUTEX; on timeout the operation logs an error and returns its default
 * (null, false or 0) instead of throwing. Every acquire is paired with a release in a finally
 * block on the same thread, because a ReaderWriterLock lock belongs to the thread that took it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Threading;
using System.Linq;

using log4net;

namespace Rennetix.ScheduleWCFSidesItf
{
	/// <summary>
	/// Tasks File Format
	/// </summary>
	public class Tasks
	{
		#region Attributes

		/// <summary>
		/// A thread that holds the reader lock and then calls a writer method waits on itself until
		/// the timeout, so that call fails.
		/// </summary>
		private ReaderWriterLock rwl = new ReaderWriterLock();
		ILog m_Log = LogManager.GetLogger(typeof(Tasks));
		List<TaskBase> m_taskList;

		/// <summary>
		/// Timeout in milliseconds for each lock acquire, that is, 60 seconds.
		/// </summary>
		protected const int MAX_WAIT_MUTEX = 60000; // mutex timeout

		#endregion

		#region Accessor / Mutator

		public Tasks()
		{
			// Starts empty, so only SetTaskList(null) can make the list null.
			m_taskList = new List<TaskBase>();
		}
		
		public ReadOnlyCollection<TaskBase> TaskList
		{
			get 
            {
                ReadOnlyCollection<TaskBase> taskList = null;
                // Returns null both when the list is null and when the lock times out.
                if (AcquireReaderLock()) 
                {
                    try
                    {
                        if (true == (m_taskList != null))
                        {
                            // AsReadOnly wraps the live list rather than copying it, so the result
                            // shows later AddTask and RemoveTask changes; the lock covers only
                            // building the wrapper.
                            taskList = m_taskList.AsReadOnly();
                        }
                    }
                    finally
                    {
                        ReleaseReaderLock();
                    }
                }
                else
                {
                    m_Log.ErrorFormat(CultureInfo.InvariantCulture,"Impossible to get the TaskList. Problem to get the mutex");
                }
                return taskList; 
            }
		}

        public void SetTaskList(List<TaskBase> taskList)
        {
            if (AcquireWriterLock())
            {
                try
                {
                    // Stores the caller's list itself, not a copy, and accepts null; later changes
                    // the caller makes to that list bypass the lock.
                    m_taskList = taskList;
                }
                catch (Exception ex)
                {
                    m_Log.ErrorFormat(CultureInfo.InvariantCulture, "Impossible to set the TaskList, Exception: {0}", ex.Message);
                }
                finally
                {
                    ReleaseWriterLock();
                }
            }
            else
            {
                m_Log.ErrorFormat(CultureInfo.InvariantCulture,"Impossible to set the TaskList. Problem to get the mutex");
            }
        }

        #endregion //Accessor / Mutator

        #region Mutex

        /// <summary>
        /// Public so that callers can hold the reader lock while iterating TaskList. A timeout
        /// surfaces as ApplicationException, which becomes false here, and each true result must be
        /// followed by ReleaseReaderLock on the same thread.
        /// </summary>
        public bool AcquireReaderLock()
        {
            bool lockingSucceed = true;

            try {
                rwl.AcquireReaderLock(MAX_WAIT_MUTEX);
            }
            catch(ApplicationException ) {
                lockingSucceed = false;
            }
            return lockingSucceed;
        }

        /// <summary>
        /// Throws ApplicationException if the calling thread does not hold a reader lock.
        /// </summary>
        public void ReleaseReaderLock()
        {
            rwl.ReleaseReaderLock();
        }

        protected bool AcquireWriterLock()
        {
            bool lockingSucceed = true;

            try {
                rwl.AcquireWriterLock(MAX_WAIT_MUTEX);
            }
            catch(ApplicationException ) {
                lockingSucceed = false;
            }
            return lockingSucceed;
        }

        protected void ReleaseWriterLock()
        {
            rwl.ReleaseWriterLock();
        }

        #endregion //Mutex

        #region Operations

		public bool Any()
		{
			bool any = false;
            // A null list gives false without locking, so false can mean a null list, an empty
            // list or a lock timeout.
            if (m_taskList != null)
            {
                if (AcquireReaderLock())
                {
                    try
                    {
                        if (m_taskList.Any())
                        {
                            any = true;
                        }
                    }
                    finally
                    {
                        ReleaseReaderLock();
                    }
                }
                else
                {
                    m_Log.ErrorFormat(CultureInfo.InvariantCulture, "Impossible to call the method Any() of class Task. Problem to get the mutex");
                }
            }

			return any;
		}

        /// <summary>
        /// Returns 0 when the list is null or empty, or when the lock is not obtained.
        /// </summary>
        public ulong GetMaxId()
        {
            ulong id = 0;
            if (m_taskList != null)
            {
                if (AcquireReaderLock())
                {
                    try
                    {
                        // DefaultIfEmpty makes an empty list give 0 instead of throwing. Ids 3, 7
                        // and 5 give 7, and passing 7 to Task.InitIdGenFromExisting makes the next
                        // generated id 8.
                        id = m_taskList.Select(t => t.Id).DefaultIfEmpty().Max();
                    }
                    finally
                    {
                        ReleaseReaderLock();
                    }
                }
                else
                {
                    m_Log.ErrorFormat(CultureInfo.InvariantCulture, "Impossible to call the method Any() of class Task. Problem to get the mutex");
                }
            }

            return id;
        }

        /// <summary>
        /// To add a TaskBase to the list
        /// </summary>
        /// <returns>TRUE if the task is added otherwise FALSE</returns>
        public bool AddTask(TaskBase taskbaseToAdd)
        {
            bool taskIsAdded = false;

            if (taskbaseToAdd != null)
            {
                if (AcquireWriterLock())
                {
                    try
                    {
                        // No null check on the list: after SetTaskList(null) this throws, the
                        // finally block still releases the lock, and the exception reaches the
                        // caller.
                        m_taskList.Add(taskbaseToAdd);
                        taskIsAdded = true;
                    }
                    finally
                    {
                        ReleaseWriterLock();
                    }
                }
                else
                {
                    m_Log.ErrorFormat(CultureInfo.InvariantCulture,"Impossible to add Task (id: {0}) in the TaskList. Problem to get the mutex", taskbaseToAdd.Id);
                }
            }
            return taskIsAdded;
        }

        /// <summary>
        /// To remove a TaskBase in the list
        /// </summary>
        /// <returns>TRUE if the task removed successfully otherwise FALSE</returns>
        public bool RemoveTask(TaskBase taskbaseToRemove)
        {
            bool taskIsRemoved = false;

            if (taskbaseToRemove != null)
            {
                if (AcquireWriterLock())
                {
                    try
                    {
                        // List.Remove's result is ignored, so the method returns true even when
                        // the task was not in the list. TaskBase does not override Equals, so
                        // matching is by reference.
                        m_taskList.Remove(taskbaseToRemove);
                        taskIsRemoved = true;
                    }
                    finally
                    {
                        ReleaseWriterLock();
                    }
                }
                else
                {
                    m_Log.ErrorFormat(CultureInfo.InvariantCulture,"Impossible to Remove the task (id: {0}) from the TaskList. Problem to get the mutex", taskbaseToRemove.Id);
                }
            }
            return taskIsRemoved;
        }

        public TaskBase GetTask(ulong id)
        {
            TaskBase taskbase = null;
            // A lookup under the writer lock blocks all readers for its duration.
            if (AcquireWriterLock())
            {
                try
                {
                    if (null != m_taskList) 
                    {
						// Returns null for an unknown id, and the first match when ids repeat.
						taskbase = m_taskList.FirstOrDefault(t => t.Id == id);
                    }
                }
                finally
                {
                    ReleaseWriterLock();
                }
            }
            else
            {
                m_Log.ErrorFormat(CultureInfo.InvariantCulture,"Impossible to get the a specific task id: {0}. Problem to get the mutex", id);
            }
            return taskbase;
        }
        #endregion //Operations
    }
}
