namespace Ixvetia.Framework.Logger.Log4net
{
    using System;

    /// <summary>
    /// ILog over a log4net logger.
    /// </summary>
    internal class Log : ILog
    {
        private readonly global::log4net.ILog _log;

        public Log(global::log4net.ILog log)
        {
            _log = log;
        }

        public void Debug(string format, params object[] args)
        {
            if (_log.IsDebugEnabled) _log.Debug(Format(format, args));
        }

        public void Info(string format, params object[] args)
        {
            if (_log.IsInfoEnabled) _log.Info(Format(format, args));
        }

        public void Error(string format, params object[] args)
        {
            _log.Error(Format(format, args));
        }

        public void ErrorException(string message, Exception exception)
        {
            _log.Error(message, exception);
        }

        public void Fatal(string format, params object[] args)
        {
            _log.Fatal(Format(format, args));
        }

        public void FatalException(string message, Exception exception)
        {
            _log.Fatal(message, exception);
        }

        private static string Format(string format, object[] args)
        {
            return args == null || args.Length == 0 ? format : string.Format(format, args);
        }
    }
}
