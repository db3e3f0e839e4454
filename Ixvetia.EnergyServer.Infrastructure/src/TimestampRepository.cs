/*
 * Keeps one process-wide map from key to last timestamp. The map is loaded from
 * LastSampleRepository.json at construction and written back after changes. Update and Remove each
 * restart a one-shot two-second timer. They stop restarting it once a 30-second deadline, set by
 * the first change since the last write, has passed. All access to the map and the deadline is
 * taken under lock(this), and Dispose writes any pending change at once.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.Timers;
using Ixvetia.EnergyServer.Framework;

namespace Ixvetia.EnergyServer.Infrastructure
{
    public class TimestampRepository : IDisposable
    {
        static int FILE_BACKUP_INTERVAL_MS = 2 * 1000;
        static int FILE_BACKUP_INTERVAL_MAX_S = 30;
        static string LastSampleFileName = "LastSampleRepository.json";

        private static ILog _logger = LogManager.GetLogger(typeof(TimestampRepository));

        private static TimestampRepository _instance = new TimestampRepository();

        public static TimestampRepository Instance
        {
            get
            {
                return _instance;
            }
        }

        private Timer _timer;
        private Dictionary<string, DateTime> _samples;
        private Serializer _serializer;
        /// <summary>
        /// Null means no change has been recorded since the last write began. A value holds the
        /// moment after which changes stop delaying the write.
        /// </summary>
        private DateTime? _nextBackup = null;

        private TimestampRepository()
        {
            _timer = new Timer(FILE_BACKUP_INTERVAL_MS);
            _timer.Elapsed += (sender, e) => BackupFile();
            // Each Start fires the timer once, so Stop followed by Start pushes the write two
            // seconds past the latest change.
            _timer.AutoReset = false;

            _serializer = new Serializer();
            // If the deserializer returns null, the repository starts with an empty map.
            _samples = _serializer.DeserializeWithJsonSerializer<Dictionary<string, DateTime>>(LastSampleFileName) ?? new Dictionary<string, DateTime>();
        }

        public void Update(IDictionary<string, DateTime> samples)
        {
            lock (this)
            {
                if (!_nextBackup.HasValue)
                {
                    _nextBackup = DateTime.Now.AddSeconds(FILE_BACKUP_INTERVAL_MAX_S);
                }
                foreach (var e in samples)
                {
                    if (!_samples.ContainsKey(e.Key))
                    {
                        _samples.Add(e.Key, e.Value);
                    }
                    else
                    {
                        _samples[e.Key] = e.Value;
                    }
                }
                // Example: with a change every second, the timer restarts until 30 s after the
                // first change. It then fires about 2 s after the last restart, so a write happens
                // within about 32 s.
                if (DateTime.Now < _nextBackup)
                {
                    _timer.Stop();
                    _timer.Start();
                }
            }
        }

        public void Remove(string dataKey)
        {
            lock (this)
            {
                if (!_nextBackup.HasValue)
                {
                    _nextBackup = DateTime.Now.AddSeconds(FILE_BACKUP_INTERVAL_MAX_S);
                }
                if (_samples.ContainsKey(dataKey))
                {
                    _samples.Remove(dataKey);
                }
                if (DateTime.Now < _nextBackup)
                {
                    _timer.Stop();
                    _timer.Start();
                }
            }
        }

        /// <summary>
        /// Returns a copy of the dictionary taken under the lock, so a caller reading it does not
        /// see it change underneath.
        /// </summary>
        public IReadOnlyDictionary<string, DateTime> ReadAll()
        {
            lock (this)
            {
                return new Dictionary<string, DateTime>(_samples);
            }
        }

        private void BackupFile()
        {
            Dictionary<string, DateTime> copy = null;
            lock (this)
            {
                // The copy lets the JSON write run outside the lock. Clearing the deadline here
                // means changes made during the write open a new window.
                copy = new Dictionary<string, DateTime>(_samples);
                _nextBackup = null;
            }
            _serializer.SerializeWithJsonSerializer(copy, LastSampleFileName);
        }

        #region IDisposable Support

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_timer != null)
                {
                    _timer.Stop();
                    _timer.Dispose();
                }
                // Monitor locks are reentrant, so the lock that BackupFile takes inside this one
                // does not block. Here the write runs while the lock is held.
                lock (this)
                {
                    if (_nextBackup.HasValue)
                    {
                        BackupFile();
                    }
                }
            }
        }
        #endregion
    }
}
