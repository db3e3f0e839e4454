/*
 * Wraps an M2Mqtt client with lazy creation, JSON payloads, topic re-subscription and automatic
 * reconnection. Connect builds the underlying client on its first call and connects; a later call
 * reconnects only after Disconnect. Every Subscribe records its topic, and each successful
 * connection replays those records. When the connection drops without a requested Disconnect, or a
 * connect attempt throws, a 10-second timer retries until an attempt completes without an
 * exception. Connection state changes are pushed to OnBrokerEvent.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Text;
using System.Timers;
using uPLibrary.Networking.M2Mqtt;
using uPLibrary.Networking.M2Mqtt.Messages;

namespace Ixvetia.Framework.MQTT
{
    public class MQTTClient : IMQTTClient
    {
        private ILog _logger;
        private MqttClient _mqttClient;
        /// <summary>
        /// Topic to QoS level for every active subscription, replayed after each successful connect
        /// and guarded by lock(this).
        /// </summary>
        private Dictionary<string, QoSLevel> _topics = new Dictionary<string, QoSLevel>();
        /// <summary>
        /// AutoReset is left on, so the timer keeps firing until ConnectToBroker stops it; Elapsed
        /// runs on a thread-pool thread.
        /// </summary>
        private Timer _connectionTimer = new Timer(TimeSpan.FromSeconds(10).TotalMilliseconds);
        /// <summary>
        /// Set by Disconnect and cleared by Connect, and read on the connection-closed callback
        /// thread, hence volatile.
        /// </summary>
        private volatile bool _disconnectRequested;

        private Subject<BrokerConnectionEvent> _onBrokerEventSubject = new Subject<BrokerConnectionEvent>();
        /// <summary>
        /// A public field, assigned once in the constructor.
        /// </summary>
        public IObservable<BrokerConnectionEvent> OnBrokerEvent;

        public MQTTClient()
        {
            OnBrokerEvent = _onBrokerEventSubject.AsObservable();
            _connectionTimer.Elapsed += (sender, e) =>
            {
                // Reconnect is announced before each attempt, so observers see Reconnect followed
                // by Connect or Error.
                _onBrokerEventSubject.OnNext(BrokerConnectionEvent.Reconnect);
                ConnectToBroker();
            };
        }

        #region C#

        public bool Connect(String clientId = null)
        {
            // Stays true when the client already exists and no Disconnect preceded, so a repeat
            // call reports success without contacting the broker.
            Boolean result = true;

            lock (this)
            {
                // Captured before clearing, because a requested Disconnect is the only case in
                // which a later Connect call reconnects an existing client.
                bool resume = _disconnectRequested;
                _disconnectRequested = false;
                // The logger is created once, so a clientId passed to a later call does not rename
                // it.
                if (_logger == null)
                {
                    if (String.IsNullOrEmpty(clientId))
                        _logger = LogManager.GetLogger(typeof(MQTTClient));
                    else
                        _logger = LogManager.GetLogger($"MQTTClient.{clientId}");
                }
                if (_mqttClient == null)
                {
                    ClearTopicBackup();

                    _mqttClient = new MqttClient(BrokerConfiguration.HostName);
                    // A null or empty clientId falls back to the configured one.
                    ClientId = String.IsNullOrEmpty(clientId) ? BrokerConfiguration.ClientId : clientId;
                    _mqttClient.MqttMsgPublishReceived += MqttMsgPublishReceived;
                    _mqttClient.ConnectionClosed += MqttClientConnectionClosed;

                    // Each observer of OnMessage attaches its own handler to the M2Mqtt event,
                    // separate from the logging handler added above.
                    OnMessage = Observable.FromEventPattern<MqttMsgPublishEventArgs>(_mqttClient, "MqttMsgPublishReceived").Select((item) => new PublishEventArgs(item.EventArgs));

                    _onBrokerEventSubject.OnNext(BrokerConnectionEvent.Initialize);
                    result = ConnectToBroker();
                }
                else if (resume)
                {
                    // Reuses the existing client and its recorded topics.
                    result = ConnectToBroker();
                }
            }
            return result;
        }


        public void Disconnect()
        {
            _logger.InfoFormat("Disconnection from MQTT broker::Server='{0}'", BrokerConfiguration.HostName);
            if (_mqttClient != null)
            {
                try
                {
                    // The flag is set before disconnecting so that MqttClientConnectionClosed,
                    // fired by the close, does not start the retry timer.
                    _disconnectRequested = true;
                    _connectionTimer?.Stop();
                    // Offline is emitted even when the client was already disconnected.
                    _onBrokerEventSubject.OnNext(BrokerConnectionEvent.Offline);
                    if (_mqttClient.IsConnected)
                    {
                        _mqttClient.Disconnect();
                    }
                }
                catch (Exception ex)
                {
                    _logger.ErrorFormat("Unable to disconnecte from MQTT broker::Server='{0}'::ClientId={1}::Error={2}",
                                             BrokerConfiguration.HostName,
                                             ClientId,
                                             ex.Message);
                }
            }
        }


        #endregion

        #region IMQTTClient

        public String ClientId { get; private set; }

        public IObservable<PublishEventArgs> OnMessage { get; private set; }

        /// <summary>
        /// Built from the configured host on every read; the setter discards its value.
        /// </summary>
        public String Address
        {
            get
            {
                return String.Format("mqtt://{0}", BrokerConfiguration.HostName);
            }
            private set { }
        }

        /// <summary>
        /// Returns 0 without sending when Connect has never been called, otherwise the message id
        /// from M2Mqtt; the payload is serialized by JsonSerializer and sent as UTF-8.
        /// </summary>
        public UInt16 Publish<T>(String topic, T payload)
        {
            UInt16 message_id = 0;
            if (_mqttClient != null)
            {
                var payload_message = CreateMessage(payload);
                message_id = _mqttClient.Publish(topic, payload_message.Item1);
                _logger.DebugFormat("MQTT => ::Topic='{0}'::Message='{1}'", topic, payload_message.Item2);
            }
            return message_id;
        }

        public UInt16 Publish<T>(String topic, T payload, QoSLevel qosLevel, Boolean retain)
        {
            UInt16 message_id = 0;
            if (_mqttClient != null)
            {
                var payload_message = CreateMessage(payload);
                // QoSLevel values equal M2Mqtt's QoS constants, so the byte cast passes 0, 1 or 2
                // through unchanged.
                message_id = _mqttClient.Publish(topic, payload_message.Item1, (Byte)qosLevel, retain);
                _logger.DebugFormat("MQTT => ::Topic='{0}'::Message='{1}'", topic, payload_message.Item2);
            }
            return message_id;
        }

        public UInt16 Subscribe(String topic, QoSLevel qosLevels)
        {
            UInt16 message_id = 0;
            if (_mqttClient != null)
            {
                message_id = message_id = _mqttClient.Subscribe(new string[] { topic }, new Byte[] { (Byte)qosLevels });
                _logger.InfoFormat("Subscribe to stream::Topic='{0}'::Result={1}", topic, message_id);
                // Recording the topic lets ConnectToBroker restore it after a reconnect;
                // subscribing again to the same topic only updates its QoS.
                AddTopicBackup(topic, qosLevels);
            }
            return message_id;
        }

        public UInt16 Unsubscribe(String topic)
        {
            UInt16 message_id = 0;
            if (_mqttClient != null)
            {
                message_id = _mqttClient.Unsubscribe(new string[] { topic });
                // Dropping the record keeps the topic from being restored on the next reconnect.
                RemoveTopicBackup(topic);
                _logger.InfoFormat("Unsubscribe from stream::Topic='{0}'::Result={1}", topic, message_id);
            }
            return message_id;
        }
        #endregion


        #region Private's Methods


        private Tuple<Byte[], String> CreateMessage<T>(T payload)
        {
            String message = JsonSerializer.SerializeObject(payload);
            byte[] payload_message = Encoding.UTF8.GetBytes(message);
            return new Tuple<byte[], string>(payload_message, message);
        }

        /// <summary>
        /// Only logs incoming messages; consumers receive them through OnMessage.
        /// </summary>
        private void MqttMsgPublishReceived(object sender, MqttMsgPublishEventArgs e)
        {
            PublishEventArgs args = new PublishEventArgs(e);
            _logger.DebugFormat("MQTT <= ::Topic='{0}'::Message='{1}'", e.Topic, args.Message);
        }


        private bool ConnectToBroker()
        {
            var result = false;
            // Stopping first keeps the timer from firing again while this attempt runs; only the
            // exception path restarts it.
            _connectionTimer.Stop();
            try
            {
                var returnCode = _mqttClient.Connect(ClientId, BrokerConfiguration.Login, BrokerConfiguration.Password);
                _logger.InfoFormat("Connection to MQTT broker::Server='{0}'::Result={1}",
                                        BrokerConfiguration.HostName,
                                        returnCode);

                // A return code of 0 means the broker accepted; any other code returns false and
                // leaves the timer stopped, so no retry follows.
                result = returnCode == 0;
                if (result)
                {
                    // ToList copies the entries because Subscribe writes back to _topics while the
                    // loop runs; Monitor locks are re-entrant, so AddTopicBackup's lock succeeds
                    // when this runs inside Connect's lock.
                    _topics.ToList().ForEach(topicQoSLevel => Subscribe(topicQoSLevel.Key, topicQoSLevel.Value));
                    _onBrokerEventSubject.OnNext(BrokerConnectionEvent.Connect);
                }
            }
            catch (Exception ex)
            {
                _logger.ErrorFormat("Unable to connect to MQTT broker::Server='{0}'::ClientId={1}::Error={2}",
                                         BrokerConfiguration.HostName,
                                         ClientId,
                                         ex.Message);
                _onBrokerEventSubject.OnNext(BrokerConnectionEvent.Error);
                // Schedules the next attempt in 10 seconds.
                _connectionTimer.Start();
            }
            return result;
        }


        private void MqttClientConnectionClosed(object sender, EventArgs e)
        {
            _logger.ErrorFormat("Connection to the MQTT broker lost::Server='{0}'", BrokerConfiguration.HostName);
            _onBrokerEventSubject.OnNext(BrokerConnectionEvent.Close);
            // A close after Disconnect is expected, so only an unrequested close schedules a
            // retry.
            if (!_disconnectRequested)
                _connectionTimer.Start();
        }


        #endregion

        private void AddTopicBackup(String topic, QoSLevel qosLevels)
        {
            lock (this)
            {
                if (_topics.ContainsKey(topic)) _topics[topic] = qosLevels;
                else _topics.Add(topic, qosLevels);
            }
        }

        private void RemoveTopicBackup(String topic)
        {
            lock (this)
            {
                if (_topics.ContainsKey(topic)) _topics.Remove(topic);
            }
        }

        private void ClearTopicBackup()
        {
            lock (this)
            {
                // Called only when a new M2Mqtt client is created, so it starts with no remembered
                // topics.
                _topics?.Clear();
            }
        }
    }
}
