/*
 * Sends log messages to per-subject log4net loggers named "data-logger.<subject>". Each call can
 * also echo the message to a logger the caller passes in. One shared instance caches the subject
 * loggers in a dictionary behind a lock. The constructor subscribes to the logger client's
 * rotation announcements and re-raises each announced full path as the OnNew event.
 */
using Ixvetia.EnergyServer.Framework;
using Ixvetia.Framework.Core;
using Ixvetia.Framework.Logger.Client;
using System;
using System.Collections.Generic;
using log4net;

namespace Ixvetia.EnergyServer.Infrastructure
{
    public class EnergyServerLogger
    {
        public static readonly string EnergyServerRemoteLoggersRoot = "data-logger";

        private static Dictionary<string, ILog> _energyServerLoggers = new Dictionary<string, ILog>();

        private static EnergyServerLogger _instance = new EnergyServerLogger();

        public static EnergyServerLogger Instance
        {
            get
            {
                return _instance;
            }
        }

        private EnergyServerLogger()
        {
            // The singleton keeps this subscription for its whole lifetime. Each announced path is
            // passed on with this instance as the sender.
            LoggerClient.Instance.OnRotationAnnounce.Subscribe(fullPath =>
            {
                EventHandlerExtension.Raise(OnNew, this, new EventArgs<string>(fullPath));
            });
        }

        /// <summary>
        /// The string argument carries the full path received from the rotation announcement.
        /// </summary>
        public event EventHandler<EventArgs<string>> OnNew;

        #region Interface
        /// <summary>
        /// The subject logger writes at Debug level, but the optional extra logger gets the message
        /// at Info level.
        /// </summary>
        public void Debug(string subject, string message, ILog logger = null)
        {
            var subjectLogger = GetSubjectLogger(subject);
            subjectLogger.Debug(message);

            if (logger != null)
            {
                logger.Info(message);
            }
        }

        public void Info(string subject, string message, ILog logger = null)
        {
            var subjectLogger = GetSubjectLogger(subject);
            subjectLogger.Info(message);

            if (logger != null)
            {
                logger.Info(message);
            }
        }

        public void Warn(string subject, string message, ILog logger = null)
        {
            var subjectLogger = GetSubjectLogger(subject);
            subjectLogger.Warn(message);

            if (logger != null)
            {
                logger.Warn(message);
            }
        }

        public void Error(string subject, string message, ILog logger = null)
        {
            var subjectLogger = GetSubjectLogger(subject);
            subjectLogger.Error(message);

            if (logger != null)
            {
                logger.Error(message);
            }
        }

        /// <summary>
        /// The subject logger records only the exception message with a trailing period. The extra
        /// logger gets an empty message plus the full exception, so the stack trace appears only
        /// there.
        /// </summary>
        public void Error(string subject, Exception e, ILog logger)
        {
            var subjectLogger = GetSubjectLogger(subject);
            subjectLogger.ErrorFormat("{0}.", e.Message);

            if (logger != null)
            {
                logger.Error(string.Empty, e);
            }
        }

        /// <summary>
        /// The subject line joins the message and the exception message, as in "Upload failed.
        /// Timeout". The extra logger receives the exception object itself.
        /// </summary>
        public void Error(string subject, string message, Exception e, ILog logger)
        {
            var subjectLogger = GetSubjectLogger(subject);
            subjectLogger.ErrorFormat("{0}. {1}", message, e.Message);

            if (logger != null)
            {
                logger.Error(message, e);
            }
        }

        public void Fatal(string subject, string message, ILog logger)
        {
            var subjectLogger = GetSubjectLogger(subject);
            subjectLogger.Fatal(message);

            if (logger != null)
            {
                logger.Fatal(message);
            }
        }

        /// <summary>
        /// Unlike the Error overload, this format adds a period after the exception message as
        /// well.
        /// </summary>
        public void Fatal(string subject, string message, Exception e, ILog logger)
        {
            var subjectLogger = GetSubjectLogger(subject);
            subjectLogger.FatalFormat("{0}. {1}.", message, e.Message);

            if (logger != null)
            {
                logger.Fatal(message, e);
            }
        }
        #endregion

        #region Private
        /// <summary>
        /// Caches loggers by full name. Access to the dictionary is serialized by a lock, so
        /// concurrent first use of a subject from several threads is safe.
        /// </summary>
        private ILog GetSubjectLogger(string subject)
        {
            // Subject "ftp.file.put" becomes logger name "data-logger.ftp.file.put".
            var logName = string.Format(@"{0}.{1}", EnergyServerRemoteLoggersRoot, subject);
            lock (_energyServerLoggers)
            {
                if (!_energyServerLoggers.ContainsKey(logName))
                {
                    _energyServerLoggers[logName] = LogManager.GetLogger(logName);
                }
                return _energyServerLoggers[logName];
            }
        }
        #endregion
    }
}
