/*
 * Declares the logging calls the code makes at debug, info, error and fatal levels, with
 * exception-taking forms only for error and fatal.
 */
using System;

namespace Ixvetia.Framework.Logger
{
    /// <summary>
    /// A named logger; the format overloads take string.Format patterns.
    /// </summary>
    public interface ILog
    {
        /// <summary>
        /// Debug has only the formatted form and Info only the plain one.
        /// </summary>
        void Debug(string format, params object[] args);

        void Info(string message);

        void Error(string message);

        void Error(string format, params object[] args);

        void ErrorException(string message, Exception exception);

        void Fatal(string message);

        void Fatal(string format, params object[] args);

        void FatalException(string message, Exception exception);
    }
}
