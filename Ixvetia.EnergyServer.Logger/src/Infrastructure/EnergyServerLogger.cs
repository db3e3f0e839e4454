/*
 * Sends each message to the "EnergyServer" log4net logger through one shared instance, and also to
 * a caller's logger when one is given. A FileSystemWatcher on the Logs folder runs LogFileChanged
 * when an EventLog.log* file changes or appears. For a non-empty rolled copy, the handler
 * publishes the full path on OnNew and then deletes older rolled copies. While the handler runs,
 * its thread id is kept, so log calls made from that same thread skip the EnergyServer logger.
 */
using log4net;
using log4net.Appender;
using System;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading;
using Ixvetia.EnergyServer.Logger.Infrastructure;

namespace Ixvetia.EnergyServer.Infrastructure
{
    public class EnergyServerLogger : IDisposable
    {
        private static ILog _logger = LogManager.GetLogger(typeof(EnergyServerLogger));
        private static ILog _energyServerLogger = LogManager.GetLogger("EnergyServer");
        /// <summary>
        /// Built during type initialization, so the Logs folder under the working directory must
        /// already exist or the FileSystemWatcher constructor throws.
        /// </summary>
        private static EnergyServerLogger _instance = new EnergyServerLogger();

        FileSystemWatcher _watcher;

        private int _timerThreadId;

        public static EnergyServerLogger Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// OnNext calls subscribers synchronously on the watcher's event thread, before old files
        /// are cleaned.
        /// </summary>
        private ISubject<string> _onNewSubject = new Subject<string>();

        private EnergyServerLogger()
        {
            // The relative folder is resolved in full against the process working directory, so the
            // reported paths name the files for any listener, and the filter "EventLog.log*"
            // matches the active file and its rolled copies.
            _watcher = new FileSystemWatcher(Path.GetFullPath(ApplicationConstants.LocalLogFolder), string.Format("{0}*", ApplicationConstants.LogFileName));

            _watcher.NotifyFilter = NotifyFilters.LastAccess | NotifyFilters.LastWrite
                                 | NotifyFilters.FileName | NotifyFilters.DirectoryName | NotifyFilters.Attributes | NotifyFilters.Size | NotifyFilters.CreationTime | NotifyFilters.Security;

            _watcher.Changed += new FileSystemEventHandler(LogFileChanged);
            // Under Mono a file renamed by the roll is raised as Created, not Changed.
            _watcher.Created += new FileSystemEventHandler(LogFileChanged);

            _watcher.EnableRaisingEvents = true;
        }

        public IObservable<string> OnNew
        {
            get { return _onNewSubject; }
        }

        /// <summary>
        /// Writes to the shared logger unless called from inside LogFileChanged, and to the given
        /// logger whenever one is passed, so one message can land in both; the other level methods
        /// follow the same pattern.
        /// </summary>
        public void Debug(string message, ILog logger = null)
        {
            if (LogEnabled())
                _energyServerLogger.Debug(message);
            
            if (logger != null)
                logger.Debug(message);
        }

        public void Info(string message, ILog logger = null)
        {
            if (LogEnabled())
                _energyServerLogger.Info(message);

            if (logger != null)
                logger.Info(message);
        }

        public void Warn(string message, ILog logger = null)
        {
            if (LogEnabled())
                _energyServerLogger.Warn(message);
            
            if (logger != null)
                logger.Warn(message);
        }

        public void Error(string message, ILog logger = null)
        {
            if (LogEnabled())
                _energyServerLogger.Error(message);

            if (logger != null)
                logger.Error(message);
        }

        public void Fatal(string message, ILog logger = null)
        {
            if (LogEnabled())
                _energyServerLogger.Fatal(message);

            if (logger != null)
                logger.Fatal(message);
        }

        private void LogFileChanged(object sender, FileSystemEventArgs e)
        {
            try
            {
                _timerThreadId = Thread.CurrentThread.ManagedThreadId;

                var rollingFileAppender = LogManager.GetRepository().GetAppenders().FirstOrDefault(item => item.Name == "EnergyServer");

                // Only rolled copies pass, e.g. a non-empty EventLog.log.1; the active
                // EventLog.log and empty files are ignored. A file that is gone before its length
                // is read throws, and the catch drops that event.
                if (Path.GetFileName(e.FullPath) != ApplicationConstants.LogFileName && new FileInfo(e.FullPath).Length > 0)
                {
                    _onNewSubject.OnNext(e.FullPath);

                    // The just-reported file is named as ignored, so it survives cleanup even if
                    // it was last accessed over a day ago.
                    cleanOldLogFiles(e.Name);
                }
            }
            catch { }
            finally
            {
                // Cleared even after a failure, so later calls on this thread log normally again.
                _timerThreadId = 0;
            }
        }

        private bool LogEnabled()
        {
            // True when no LogFileChanged call is running (id 0) or when the caller is on a
            // different thread.
            return _timerThreadId == 0 || !_timerThreadId.Equals(Thread.CurrentThread.ManagedThreadId);
        }

        private void cleanOldLogFiles(params string[] ignoreFiles)
        {
            foreach (string fileName in Directory.GetFiles(ApplicationConstants.LocalLogFolder))
            {
                FileInfo fi = new FileInfo(fileName);

                // A copy last accessed 30 hours ago is past the 24-hour cutoff and is deleted. The
                // active file and ignored names are kept.
                if (fi.LastAccessTime < DateTime.Now.AddTicks(-ApplicationConstants.LogFileRetentionDelay.Ticks)
                    && fi.Name.StartsWith(ApplicationConstants.LogFileName) && !fi.Name.Equals(ApplicationConstants.LogFileName)
                    && !Array.Exists(ignoreFiles, ignore => ignore.Equals(fi.Name)))
                {
                    fi.Delete();

                    // Goes through the class logger rather than the EnergyServer one, so the
                    // LogEnabled check does not apply here.
                    _logger.Debug(string.Format("Deleted old log file: {0}", fi.FullName));
                }
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Releasing the watcher stops further change events from reaching LogFileChanged.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing && _watcher != null)
            {
                _watcher.Dispose();
            }
        }
    }
}
