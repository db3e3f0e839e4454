/*
 * Sends log lines over MQTT to a logging service in batches, keeping only severities within a
 * ceiling that the service announces. Each Fatal to Debug call builds a LogLineMessageDto stamped
 * with Sender and epoch milliseconds and pushes it into a subject. An Rx buffer releases lists of
 * up to 100 lines, or whatever arrived within 5 seconds, and SendLogBatch drops lines above the
 * current ceiling before publishing. The broker's Initialize event wires handlers for rotation and
 * level announcements and subscribes their topics, and each Connect event asks for the current
 * level. Set Sender before Start, since Start uses it to name the client.
 */
namespace Ixvetia.Framework.Logger.Client
{
    using Framework.MQTT;
    using Log;
    using Mqtt;
    using System;
    using System.Linq;
    using System.Reactive.Linq;
    using System.Reactive.Subjects;

    public class LoggerClient : ILoggerClient 
    {
        /// <summary>
        /// Together with LOG_BATCH_MAX_LENGTH this bounds a batch: the buffer closes after 5
        /// seconds or at the 100th line, whichever comes first, so a burst of 250 lines leaves as
        /// 100 and 100 at once, then 50 when the window ends.
        /// </summary>
        private static readonly TimeSpan TIMING_KEEP_LOG_BATCH_MAX_DELAY = TimeSpan.FromSeconds(5);
        private static readonly int LOG_BATCH_MAX_LENGTH = 100;

        private static log4net.ILog _logger = log4net.LogManager.GetLogger("LoggerClient");
        /// <summary>
        /// Static initializers run in declaration order, so _logger is set before this constructor
        /// runs; the private constructor keeps this the only instance.
        /// </summary>
        private static LoggerClient _instance = new LoggerClient();

        public static LoggerClient Instance { get { return _instance; } }

        /// <summary>
        /// Copied into every line when it is built and used in the client id and level requests;
        /// changing it after Start does not change the id already passed to Connect.
        /// </summary>
        public string Sender { get; set; } = "Unknown";

        private MQTTClient _mqttClient = new MQTTClient();
        /// <summary>
        /// Starts at None (0), and every line built here has level 1 to 5, so all lines are dropped
        /// at flush time until a level announcement arrives.
        /// </summary>
        private LogLevel _currentMaxLevel = LogLevel.None;
        private ISubject<string> _onRotationAnnounceSubject = new Subject<string>();

        private ISubject<LogLineMessageDto> _batch = new Subject<LogLineMessageDto>();
        private IObservable<System.Collections.Generic.IList<LogLineMessageDto>> _batchBuffer;

        private LoggerClient()
        {
            // Buffer also emits empty lists when a window passes with no lines; SendLogBatch then
            // publishes nothing.
            _batchBuffer = _batch.Buffer(TIMING_KEEP_LOG_BATCH_MAX_DELAY, LOG_BATCH_MAX_LENGTH);

            _batchBuffer.Subscribe(onNext =>
            {
                SendLogBatch(new LogLineBatchMessageDto(onNext.ToArray()));
            });

            _mqttClient.OnBrokerEvent.Subscribe(brokerEvent =>
            {
                switch (brokerEvent)
                {
                    case BrokerConnectionEvent.Initialize:
                        // Initialize comes once per client, before its first connection; the
                        // topics subscribed here are subscribed again on every connection.
                        _mqttClient.OnMessage.Where(args => args.Topic.StartsWith(Topics.LogAnnounceRotated)).Subscribe(
                            onNext: (args) =>
                            {
                                // StartsWith also lets topics below the rotate topic through; each
                                // announced Path is passed on to OnRotationAnnounce observers.
                                _onRotationAnnounceSubject.OnNext(args.MessageAs<LogAnnounceRotationMessageDto>().Path);
                            },
                            onError: (Exception onError) =>
                            {
                                _logger.Error(onError);
                            });

                        _mqttClient.OnMessage.Where(args => args.Topic.StartsWith(Topics.LogAnnounceLevel)).Subscribe(
                            onNext: (args) =>
                            {
                                // Replaces the ceiling that is read at flush time, so lines still
                                // waiting in the buffer are filtered against this new value, not
                                // the one in force when they were logged.
                                _currentMaxLevel = args.MessageAs<LogAnnounceLevelMessageDto>().Level;
                            },
                            onError: (Exception onError) =>
                            {
                                _logger.Error(onError);
                            });

                        SubscribeToTopics();
                        break;

                    // Topic handlers are left as they are here; on every connection the current
                    // level is requested, since the service may have changed it while the client
                    // was away.
                    case BrokerConnectionEvent.Connect:
                        AskForCurrentMaxLogLevel();
                        break;
                }
            });
        }

        public IObservable<string> OnRotationAnnounce { get { return _onRotationAnnounceSubject; } }

        public void Start()
        {
            // The client id is "logger-client." plus Sender, for example "logger-client.Unknown"
            // if Sender was never set.
            _mqttClient.Connect(string.Format("logger-client.{0}", Sender));
        }

        public void Stop()
        {
            _mqttClient.Disconnect();
        }

        /// <summary>
        /// These overloads stamp the line with DateTime.UtcNow; those taking a timestamp use the
        /// caller's value as given.
        /// </summary>
        public void Fatal(string subject, string message)
        {
            BufferizeLog(BuildLogLineMessage(LogLevel.Fatal, subject, message));
        }

        public void Error(string subject, string message)
        {
            BufferizeLog(BuildLogLineMessage(LogLevel.Error, subject, message));
        }

        public void Warn(string subject, string message)
        {
            BufferizeLog(BuildLogLineMessage(LogLevel.Warn, subject, message));
        }

        public void Info(string subject, string message)
        {
            BufferizeLog(BuildLogLineMessage(LogLevel.Info, subject, message));
        }

        public void Debug(string subject, string message)
        {
            BufferizeLog(BuildLogLineMessage(LogLevel.Debug, subject, message));
        }

        public void Fatal(string subject, string message, DateTime timestamp)
        {
            BufferizeLog(BuildLogLineMessage(LogLevel.Fatal, subject, message, timestamp));
        }

        public void Error(string subject, string message, DateTime timestamp)
        {
            BufferizeLog(BuildLogLineMessage(LogLevel.Error, subject, message, timestamp));
        }

        public void Warn(string subject, string message, DateTime timestamp)
        {
            BufferizeLog(BuildLogLineMessage(LogLevel.Warn, subject, message, timestamp));
        }

        public void Info(string subject, string message, DateTime timestamp)
        {
            BufferizeLog(BuildLogLineMessage(LogLevel.Info, subject, message, timestamp));
        }

        public void Debug(string subject, string message, DateTime timestamp)
        {
            BufferizeLog(BuildLogLineMessage(LogLevel.Debug, subject, message, timestamp));
        }

        private void SubscribeToTopics()
        {
            _mqttClient.Subscribe(Mqtt.Topics.LogAnnounceRotated, QoSLevel.AtMostOnce);
            _mqttClient.Subscribe(Mqtt.Topics.LogAnnounceLevel, QoSLevel.AtMostOnce);
        }

        private void AskForCurrentMaxLogLevel()
        {
            // Published on every Connect and carries Sender so the request names this client.
            _mqttClient.Publish<LogAskLevelMessageDto>(Mqtt.Topics.LogAskLevel, new LogAskLevelMessageDto(this.Sender));
        }

        private LogLineMessageDto BuildLogLineMessage(LogLevel level, string subject, string message)
        {
            return BuildLogLineMessage(level, subject, message, DateTime.UtcNow);
        }

        private LogLineMessageDto BuildLogLineMessage(LogLevel level, string subject, string message, DateTime timestamp)
        {
            // Milliseconds since 1970-01-01, truncated by the cast; the epoch has no Kind and
            // Subtract ignores Kind, so timestamp is treated as UTC, for example 1970-01-01
            // 00:00:01.5007 gives 1500.
            return new LogLineMessageDto(Sender, (long)timestamp.Subtract(new DateTime(1970, 1, 1)).TotalMilliseconds, level, subject, message) ;
        }

        private void BufferizeLog(LogLineMessageDto line)
        {
            // Only queues the line; level filtering and publishing happen later when the buffer
            // flushes.
            _batch.OnNext(line);
        }

        private void SendLog(LogLineMessageDto line)
        {
            if (IsLogLevelAllowed(line.Level))
            {
                _mqttClient.Publish<LogLineMessageDto>(Topics.LogHarvestSingle, line);
            }
        }

        private void SendLogBatch(LogLineBatchMessageDto batch)
        {
            // With the ceiling at Warn (3), a batch of Error, Info and Warn lines keeps Error and
            // Warn and drops Info (4).
            var allowedLogs = new LogLineBatchMessageDto(batch.Batch.Where(line => IsLogLevelAllowed(line.Level)).ToArray());

            // Skips empty windows and batches whose lines were all filtered out.
            if (allowedLogs.Batch.Length > 0)
            {
                _mqttClient.Publish<LogLineBatchMessageDto>(Topics.LogHarvestBatch, allowedLogs);
            }
        }

        private bool IsLogLevelAllowed(LogLevel level)
        {
            // Lower numbers are more severe, so a line passes when its level is at or below the
            // ceiling.
            return level <= _currentMaxLevel;
        }
    }
}
