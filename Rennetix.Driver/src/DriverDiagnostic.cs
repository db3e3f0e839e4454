/*
 * Tracks lock contention for a driver by wrapping its mutex wait and release calls. WatchWaitMutex
 * times each wait with a Stopwatch held in a shared list while the wait runs, raises the lock
 * count and records a failed wait as an error; WatchReleaseMutex lowers the count. The list
 * doubles as the lock guarding every counter. Reset zeroes the current and interval counters but
 * keeps the overall maxima.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.Serialization;

namespace Rennetix.Driver
{
    [DataContract]
    public class DriverDiagnostic
    {
        List<Stopwatch> stopWatchers = new List<Stopwatch>();

        

        [DataMember]
        public int LockDriverErrorCurrent
        {
            get;
            private set;
        }

        [DataMember]
        public int LockDriverErrorMax
        {
            get;
            private set;
        }

        [DataMember]
        public int LockDriverErrorIntervalMax
        {
            get;
            private set;
        }

        /// <summary>
        /// Sums the elapsed milliseconds of waits still in progress; for example, two waiters at
        /// 300 and 500 ms give 800.
        /// </summary>
        public long CurrentWaitingTime
        {
            get
            {
                long elapsed;
                lock (stopWatchers)
                {
                    elapsed = stopWatchers.Sum(watcher => watcher.ElapsedMilliseconds);
                }
                return elapsed;
            }
        }

        [DataMember]
        public long LockCountCurrent
        {
            get;
            set;
        }

        [DataMember]
        public long LockCountMax
        {
            get;
            set;
        }

        [DataMember]
        public long LockCountIntervalMax
        {
            get;
            set;
        }

        public DriverDiagnostic()
        {

        }

        public void Reset()
        {
            lock (stopWatchers)
            {
                LockDriverErrorCurrent = 0;
                // Interval maxima restart here, so they cover only the time since the last Reset.
                LockDriverErrorIntervalMax = 0;
                LockCountCurrent = 0;
                LockCountIntervalMax = 0;
            }
        }

        public bool WatchWaitMutex(Func<bool> OperationToWatch)
        {
            bool res = false;
            var watcher = Stopwatch.StartNew();
            try
            {
                lock (stopWatchers)
                {
                    stopWatchers.Add(watcher);
                    // The count rises when the wait starts and drops only in WatchReleaseMutex, so
                    // it includes both callers still waiting and callers holding the mutex.
                    LockCountCurrent++;
                    LockCountMax = Math.Max(LockCountMax, LockCountCurrent);
                    LockCountIntervalMax = Math.Max(LockCountIntervalMax, LockCountCurrent);
                }
                res = OperationToWatch();
                lock (stopWatchers)
                {
                    stopWatchers.Remove(watcher);
                }
            }
            finally
            {
                watcher.Stop();
            }
            // A false result, such as a timed-out wait, counts as one lock error.
            if (!res)
            {
                lock (stopWatchers)
                {
                    LockDriverErrorCurrent++;
                    LockDriverErrorMax = Math.Max(LockDriverErrorMax, LockDriverErrorCurrent);
                    LockDriverErrorIntervalMax = Math.Max(LockDriverErrorIntervalMax, LockDriverErrorCurrent);
                }
            }
            return res;
        }

        public void WatchReleaseMutex(Action OperationToWatch)
        {
            lock (stopWatchers)
            {
                // Stops the count from going below zero when a release has no matching wait.
                if (LockCountCurrent > 0)
                {
                    LockCountCurrent--;
                }
            }
            OperationToWatch();
        }
    }
}
