using Ixvetia.Framework.MQTT;
using log4net;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;

namespace Ixvetia.RemoteReading.ServiceMQTT.Controllers
{
    /// <summary>
    /// Base class for bus controllers: it subscribes to its request topics (each followed by a
    /// correlation id), hands each request to the handler of its topic and publishes the handler's
    /// response on the reply topic.
    /// </summary>
    internal abstract class Controller
    {
        private static ILog _logger = LogManager.GetLogger(typeof(Controller));
        private IDisposable _subscription;

        public Controller(IMQTTClient mqttClient)
        {
            MqttClient = mqttClient;
        }

        protected IMQTTClient MqttClient { get; private set; }

        /// <summary>
        /// Request topic and the handler building the response to a request received on it.
        /// </summary>
        protected abstract IDictionary<string, Func<RequestMessageMQTT, ResponseMessageMQTT>> Handlers { get; }

        public void Start()
        {
            _logger.InfoFormat("Start {0}", GetType().Name);
            foreach (var topic in Handlers.Keys)
            {
                MqttClient.Subscribe(topic.AddSingleLevel(), QoSLevel.AtMostOnce);
            }
            _subscription = MqttClient.OnMessage
                .Where(message => Handlers.Keys.Any(topic => message.Topic.StartsWith(topic + "/")))
                .Subscribe(OnMessage);
        }

        public void Stop()
        {
            _logger.InfoFormat("Stop {0}", GetType().Name);
            _subscription?.Dispose();
            foreach (var topic in Handlers.Keys)
            {
                MqttClient.Unsubscribe(topic.AddSingleLevel());
            }
        }

        /// <summary>
        /// A request that fails before a response is built is only logged, with no reply.
        /// </summary>
        private void OnMessage(PublishEventArgs requestMessage)
        {
            try
            {
                _logger.InfoFormat("Request::Topic={0}::Message={1}", requestMessage.Topic, requestMessage.Message);
                var handler = Handlers.First(item => requestMessage.Topic.StartsWith(item.Key + "/")).Value;
                var request = requestMessage.MessageAs<RequestMessageMQTT>();
                var response = handler(request);
                response.Key = request.Key;
                MqttClient.Publish(Topic.InsertReply(requestMessage.Topic), response);
                _logger.InfoFormat("Response::Topic={0}::Response={1}", requestMessage.Topic, response);
            }
            catch (Exception e)
            {
                _logger.Error(string.Format("Unable to handle the message::Topic={0}::Message={1}", requestMessage.Topic, requestMessage.Message), e);
            }
        }
    }
}
