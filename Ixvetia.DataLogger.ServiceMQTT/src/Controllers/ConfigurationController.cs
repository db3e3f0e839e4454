/*
 * Handles configuration reset requests that arrive over MQTT. Start subscribes through the base
 * class, and every message whose topic begins with the reset topic clears the data logger
 * repository and publishes a reply. The reply goes to a topic that Topic.InsertReply derives from
 * the request topic, and it carries this client's id and the request key. Stop removes the broker
 * subscription.
 */
using log4net;
using Ixvetia.EnergyServer.Infrastructure.Repository;
using Ixvetia.Framework.MQTT;

namespace Ixvetia.DataLogger.ServiceMQTT.Controllers
{
    internal class ConfigurationController : Controller
    {
        #region Static Fields

        private static ILog _logger = LogManager.GetLogger(typeof(ConfigurationController));

        #endregion

        #region Instance Constructors

        public ConfigurationController(IMQTTClient mqttClient)
            : base(mqttClient)
        {

        }

        #endregion

        #region Public Methods

        public override void Start()
        {
            _logger.Info("Start ConfigurationController");
            Subscribe(Topics.Configuration);
        }

        public override void Stop()
        {
            _logger.Info("Stop ConfigurationController");
            Unsubscribe(Topics.Configuration);
        }
        #endregion

        #region Protected Methods

        protected override void OnMessage(PublishEventArgs requestMessage)
        {
            ResponseMessageMQTT response = null;
            // Other messages under the configuration topic fall through here and get no reply.
            if (requestMessage.Topic.StartsWith(Topics.ConfigurationReset))
            {
                response = ResetConfiguration(requestMessage);
                // If the repository reset throws, nothing is published, so the requester waits
                // without any answer.
                MqttClient.Publish(Topic.InsertReply(requestMessage.Topic), response);
            }
        }

        #endregion

        #region Private Methods
        private ResponseMessageMQTT ResetConfiguration(PublishEventArgs requestMessage)
        {
            _logger.Info($"{nameof(ResetConfiguration)}::Request={requestMessage.Message}");

            RequestMessageMQTT request = requestMessage.MessageAs<RequestMessageMQTT>();
            // The request key is echoed back so that the caller can match this reply to its
            // request.
            ResponseMessageMQTT response = new ResponseMessageMQTT(MqttClient.ClientId, request.Key);

            // There is no error handling here, so an exception from Reset leaves this method
            // before the result is logged.
            DataLoggerRepository.Instance.Reset();

            _logger.Info($"{nameof(ResetConfiguration)}::Result={response}");

            return response;
        }
        #endregion
    }
}
