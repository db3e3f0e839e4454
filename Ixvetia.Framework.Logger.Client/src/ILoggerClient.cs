/*
 * Contract for a logger that must be started and stopped, with one method per severity and an
 * overload that takes the event time.
 */
namespace Ixvetia.Framework.Logger.Client
{
    using System;

    interface ILoggerClient
    {
        void Start();
        void Stop();

        void Fatal(string subject, string message);
        void Error(string subject, string message);
        void Warn(string subject, string message);
        void Info(string subject, string message);
        void Debug(string subject, string message);

        /// <summary>
        /// LoggerClient turns this timestamp into milliseconds since 1970-01-01 without converting
        /// it, so callers pass UTC; the overloads without it use the current UTC time.
        /// </summary>
        void Fatal(string subject, string message, DateTime timestamp);
        void Error(string subject, string message, DateTime timestamp);
        void Warn(string subject, string message, DateTime timestamp);
        void Info(string subject, string message, DateTime timestamp);
        void Debug(string subject, string message, DateTime timestamp);
    }
}
