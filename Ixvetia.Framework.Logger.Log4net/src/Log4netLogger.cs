/*
 * Adapts the framework's ILog to a log4net logger held from construction. Each method forwards
 * straight to the wrapped logger at the same level: plain messages go to the single-argument call,
 * format overloads go to the matching *Format call, and exception overloads go to the two-argument
 * call.
 */
using System;

namespace Ixvetia.Framework.Logger.Log4net
{
    /// <summary>
    /// ILog over a log4net logger.
    /// </summary>
    internal class Log4netLogger : ILog
    {
        private readonly log4net.ILog _log;

        public Log4netLogger(log4net.ILog log)
        {
            _log = log;
        }

        public void Debug(string format, params object[] args) => _log.DebugFormat(format, args);

        public void Info(string message) => _log.Info(message);

        public void Error(string message) => _log.Error(message);

        public void Error(string format, params object[] args) => _log.ErrorFormat(format, args);

        /// <summary>
        /// The exception reaches log4net as its own argument instead of being formatted into the
        /// message text.
        /// </summary>
        public void ErrorException(string message, Exception exception) => _log.Error(message, exception);

        public void Fatal(string message) => _log.Fatal(message);

        public void Fatal(string format, params object[] args) => _log.FatalFormat(format, args);

        public void FatalException(string message, Exception exception) => _log.Fatal(message, exception);
    }
}
