/*
 * Bridges log4net into LoggerClient: each logging event becomes a line on the singleton, with the
 * logger name as subject, the rendered message, and the event time in UTC, plus any exception text
 * appended to the message.
 */
namespace Ixvetia.Framework.Logger.Client
{
    using log4net.Appender;
    using log4net.Core;
    
    class LoggerAppender : AppenderSkeleton
    {
        protected override void Append(LoggingEvent loggingEvent)
        {
            var subject = loggingEvent.LoggerName;
            var message = loggingEvent.RenderedMessage;
            // Converted because LoggerClient turns the timestamp into epoch milliseconds as if it
            // were UTC.
            var timestamp = loggingEvent.TimeStamp.ToUniversalTime();

            if (loggingEvent.ExceptionObject != null)
            {
                // For example, message "Save failed" with an exception becomes "Save failed. "
                // followed by the exception text and a final period.
                message = string.Format("{0}. {1}.", message, loggingEvent.ExceptionObject.ToString());
            }

            // Matches log4net's level names; events of any other level fall through and are not
            // forwarded.
            switch (loggingEvent.Level.Name)
            {
                case "DEBUG":
                    LoggerClient.Instance.Debug(subject, message, timestamp);
                    break;

                case "INFO":
                    LoggerClient.Instance.Info(subject, message, timestamp);
                    break;

                case "WARN":
                    LoggerClient.Instance.Warn(subject, message, timestamp);
                    break;

                case "ERROR":
                    LoggerClient.Instance.Error(subject, message, timestamp);
                    break;

                case "FATAL":
                    LoggerClient.Instance.Fatal(subject, message, timestamp);
                    break;
            }
        }
    }
}
