namespace Ixvetia.Framework.Logger
{
    using System;

    /// <summary>
    /// Logger whose messages are format strings; with no arguments the message is written as is.
    /// </summary>
    public interface ILog
    {
        void Debug(string format, params object[] args);
        void Info(string format, params object[] args);
        void Error(string format, params object[] args);
        void ErrorException(string message, Exception exception);
        void Fatal(string format, params object[] args);
        void FatalException(string message, Exception exception);
    }
}
