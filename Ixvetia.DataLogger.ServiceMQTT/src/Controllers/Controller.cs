/*
 * Abstract base for the MQTT controllers. It holds the client and adds a broker subscription for a
 * topic. Messages from the client's stream whose topic starts with that topic are passed to the
 * virtual OnMessage. Derived classes call Subscribe in Start and Unsubscribe in Stop.
 */
using log4net;
using Ixvetia.Framework.MQTT;
using System;
using System.Reactive.Linq;

namespace Ixvetia.DataLogger.ServiceMQTT.Controllers
{
    internal abstract class Controller
    {
        #region Static Fields

        private static ILog _logger = LogManager.GetLogger(typeof(RemoteFileServerController));

        #endregion

        #region Instance Constructors

        public Controller(IMQTTClient mqttClient)
        {
            MqttClient = mqttClient;
        }
        #endregion

        #region Public Methods

        public abstract void Start();

        public abstract void Stop();

        #endregion

        #region Protected Properties

        protected IMQTTClient MqttClient
        {
            get;
            private set;
        }

        #endregion

        #region Protected Methods

        protected void Subscribe(string topic)
        {
            if (MqttClient != null)
            {
                // The "/+/+" filter matches exactly two levels below the topic, for example
                // topic/a/b, but not topic/a.
                MqttClient.Subscribe(topic + "/+/+", QoSLevel.AtMostOnce);
                // The prefix test also lets through other topics that share the prefix. Each call
                // adds another handler, so subscribing twice to one topic runs OnMessage twice for
                // each message.
                MqttClient.OnMessage.Where(requestMessage => requestMessage.Topic.StartsWith(topic)).Subscribe(requestMessage => OnMessage(requestMessage));
            }
        }

        protected void Unsubscribe(string topic)
        {
            if (MqttClient != null)
            {
                MqttClient.Unsubscribe(topic + "/+/+");
            }
        }

        /// <summary>
        /// By default incoming messages are ignored.
        /// </summary>
        protected virtual void OnMessage(PublishEventArgs requestMessage)
        {

        }
        #endregion
    }
}
