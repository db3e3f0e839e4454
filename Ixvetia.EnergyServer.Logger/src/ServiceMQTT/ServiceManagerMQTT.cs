/*
 * Bridges the MQTT log topics to the EnergyServer log file through a single process-wide instance.
 * Start creates the client; on the broker's Initialize event it subscribes the four log topics.
 * Single and batched lines are written at their own level, level requests are answered with the
 * current level, and announced levels are applied unless they are this service's own echo. On each
 * Connect the echo queue is cleared and the level is announced, and every rotated file path is
 * published as it appears. Stop ends the rotation subscription and disconnects.
 */
using Ixvetia.EnergyServer.Infrastructure;
using Ixvetia.Framework.Logger.Client.Log;
using Ixvetia.Framework.Logger.Client.Mqtt;
using Ixvetia.Framework.MQTT;
using log4net;
using log4net.Core;
using System;
using System.Collections.Concurrent;
using System.Reactive.Linq;

namespace Ixvetia.EnergyServer.Logger.ServiceMQTT
{
    /// <summary>
    /// Writes the log lines every LoggerClient publishes to the EnergyServer log file, answers level
    /// requests and follows level changes (both on the announce topic) and announces rotated files.
    /// The level in force is the level of the "EnergyServer" log4net logger.
    /// </summary>
    public class ServiceManagerMQTT
    {
        private static ILog _logger = LogManager.GetLogger(typeof(ServiceManagerMQTT));
        /// <summary>
        /// Created eagerly with the type; the private constructor keeps this the only instance.
        /// </summary>
        private static ServiceManagerMQTT _instance = new ServiceManagerMQTT();
        private const string _clientId = "ixvetia-logger";

        private MQTTClient _mqttClient;
        private IDisposable _rotation;
        /// <summary>
        /// Levels this service announced and has not yet heard back: its own answers come back on
        /// the announce topic and must not undo a change made meanwhile.
        /// </summary>
        private ConcurrentQueue<LogLevel> _ownAnnounces = new ConcurrentQueue<LogLevel>();

        private ServiceManagerMQTT()
        {
        }

        public static ServiceManagerMQTT Instance
        {
            get { return _instance; }
        }

        public void Start()
        {
            _mqttClient = new MQTTClient();
            _mqttClient.OnBrokerEvent.Subscribe(brokerEvent =>
            {
                switch (brokerEvent)
                {
                    case BrokerConnectionEvent.Initialize:
                        Handle(Topics.LogHarvestSingle, args => WriteLogLine(args.MessageAs<LogLineMessageDto>()));
                        Handle(Topics.LogHarvestBatch, args => Array.ForEach(args.MessageAs<LogLineBatchMessageDto>().Batch, WriteLogLine));
                        Handle(Topics.LogAskLevel, args => AnnounceLogLevel());
                        Handle(Topics.LogAnnounceLevel, args => OnLogLevelAnnounced(args.MessageAs<LogAnnounceLevelMessageDto>().Level));
                        break;

                    // Clients that asked before the service was up learn the level now; what was
                    // announced on a lost connection does not come back.
                    case BrokerConnectionEvent.Connect:
                        // A fresh queue replaces the old one, so echoes of announces made before
                        // the reconnect can no longer be mistaken for new changes.
                        _ownAnnounces = new ConcurrentQueue<LogLevel>();
                        AnnounceLogLevel();
                        break;
                }
            });
            // Handlers are registered in the Initialize callback, so Start must run before any
            // message can be handled.
            _mqttClient.Connect(_clientId);

            // Each new log file path from the logger is published on the rotation topic. Stop
            // disposes this subscription.
            _rotation = EnergyServerLogger.Instance.OnNew.Subscribe(path =>
                _mqttClient.Publish(Topics.LogAnnounceRotated, new LogAnnounceRotationMessageDto(path)));
        }

        public void Stop()
        {
            _rotation?.Dispose();
            _mqttClient?.Disconnect();
        }

        private void Handle(string topic, Action<PublishEventArgs> handler)
        {
            // Every topic gets its own filtered subscription on the shared message stream.
            _mqttClient.OnMessage.Where(args => args.Topic == topic).Subscribe(args =>
            {
                // Catching here keeps a bad message from breaking the subscription. The error is
                // logged with the topic and raw message, and later messages are still handled.
                try
                {
                    handler(args);
                }
                catch (Exception ex)
                {
                    _logger.Error($"Unable to handle the message::Topic='{topic}'::Message='{args.Message}'", ex);
                }
            });
            // QoS at most once: the broker does not redeliver lines published while this service
            // is disconnected.
            _mqttClient.Subscribe(topic, QoSLevel.AtMostOnce);
        }

        private void WriteLogLine(LogLineMessageDto line)
        {
            // Only the five levels listed are written. A line at any other level, such as None or
            // All, is dropped silently.
            switch (line.Level)
            {
                case LogLevel.Fatal: EnergyServerLogger.Instance.Fatal(line.ToString()); break;
                case LogLevel.Error: EnergyServerLogger.Instance.Error(line.ToString()); break;
                case LogLevel.Warn: EnergyServerLogger.Instance.Warn(line.ToString()); break;
                case LogLevel.Info: EnergyServerLogger.Instance.Info(line.ToString()); break;
                case LogLevel.Debug: EnergyServerLogger.Instance.Debug(line.ToString()); break;
            }
        }

        private void AnnounceLogLevel()
        {
            LogLevel level = GetLogLevel();
            // The level is queued before it is published, so the echo arriving on the announce
            // topic always finds its entry.
            _ownAnnounces.Enqueue(level);
            _mqttClient.Publish(Topics.LogAnnounceLevel, new LogAnnounceLevelMessageDto(level));
        }

        private void OnLogLevelAnnounced(LogLevel level)
        {
            LogLevel own;
            // Only the oldest pending announce is matched. With the queue holding [Info], an
            // incoming Info is dequeued and ignored, while an incoming Debug is applied and Info
            // stays queued.
            if (_ownAnnounces.TryPeek(out own) && own == level && _ownAnnounces.TryDequeue(out own))
                return;
            SetLogLevel(level);
        }

        private static log4net.Repository.Hierarchy.Logger EnergyServerLog
        {
            // The cast to the hierarchy Logger is needed because only that type exposes the
            // writable Level property.
            get { return (log4net.Repository.Hierarchy.Logger)LogManager.GetLogger("EnergyServer").Logger; }
        }

        private static LogLevel GetLogLevel()
        {
            Level level = EnergyServerLog.EffectiveLevel;
            // Level.Off is above Fatal and maps to None. A level between two thresholds maps to
            // the next one below it; for example, anything under Debug gives All.
            if (level > Level.Fatal) return LogLevel.None;
            if (level >= Level.Fatal) return LogLevel.Fatal;
            if (level >= Level.Error) return LogLevel.Error;
            if (level >= Level.Warn) return LogLevel.Warn;
            if (level >= Level.Info) return LogLevel.Info;
            if (level >= Level.Debug) return LogLevel.Debug;
            return LogLevel.All;
        }

        private static void SetLogLevel(LogLevel level)
        {
            // The array is indexed by the numeric LogLevel value. LogLevel's members must
            // therefore be numbered None, Fatal, Error, Warn, Info, Debug, All from zero, or the
            // wrong level is set.
            Level[] levels = { Level.Off, Level.Fatal, Level.Error, Level.Warn, Level.Info, Level.Debug, Level.All };
            // When the level is unchanged, nothing is set and nothing is logged.
            if (EnergyServerLog.Level == levels[(int)level]) return;
            EnergyServerLog.Level = levels[(int)level];
            _logger.Info($"Log level set::Level={level}");
        }
    }
}
