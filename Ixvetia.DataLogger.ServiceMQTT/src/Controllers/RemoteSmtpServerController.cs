/*
 * Updates the single SMTP server configuration held by DataLoggerRepository from MQTT requests.
 * OnMessage handles the RemoteSmtpServerAdd and RemoteSmtpServerUpdate topics alike.
 * AddUpdateSmtpServer parses the payload as JSON and maps it onto the stored SMTPServer object in
 * place before saving, and the response is published on the reply topic. A handler exception is
 * logged and leaves the requester without a reply.
 */
using log4net;
using Ixvetia.DataLogger.ServiceMQTT.Mapping;
using Ixvetia.DataLogger.ServiceMQTT.Model;
using Ixvetia.EnergyServer.Infrastructure.Repository;
using Ixvetia.Framework.Extension;
using Ixvetia.Framework.MQTT;
using System;

namespace Ixvetia.DataLogger.ServiceMQTT.Controllers
{
    /// <summary>
    /// Recupère les informations du serveur de message.
    /// </summary>
    /// <seealso cref="Ixvetia.DataLogger.ServiceMQTT.Controllers.Controller" />
    class RemoteSmtpServerController : Controller
    {
        private static ILog _logger = LogManager.GetLogger(typeof(RemoteSmtpServerController));

        public RemoteSmtpServerController(IMQTTClient mqttClient) : base(mqttClient) { }

        public override void Start()
        {
            _logger.Info("Start RemoteSmtpServerController");
            Subscribe(Topics.RemoteSmtpServer);
        }

        public override void Stop()
        {
            _logger.Info("Stop RemoteSmtpServerController");
            Unsubscribe(Topics.RemoteSmtpServer);
        }

        protected override void OnMessage(PublishEventArgs requestMessage)
        {
            ResponseMessageMQTT response = null;
            try
            {
                // Other topics under RemoteSmtpServer are received but ignored, with no reply.
                if (requestMessage.Topic.StartsWith(Topics.RemoteSmtpServerAdd) || requestMessage.Topic.StartsWith(Topics.RemoteSmtpServerUpdate))
                {
                    response = this.AddUpdateSmtpServer(requestMessage);
                    MqttClient.Publish<ResponseMessageMQTT>(Topic.InsertReply(requestMessage.Topic), response);
                }
            }
            catch (Exception e)
            {
                _logger.Error(string.Format("Unable to handle the message::Topic={0}::Messsage={1}", requestMessage.Topic, requestMessage.Message), e);
            }
        }

        private ResponseMessageMQTT AddUpdateSmtpServer(PublishEventArgs requestMessage)
        {
            _logger.Info(string.Format("{0}::Request={1}", "AddUpdateSmtpServer", requestMessage.Message));

            var request = requestMessage.MessageAs<RequestMessageMQTT>();
            var response = new ResponseMessageMQTT(MqttClient.ClientId, request.Key);

            // Rather than casting, this re-parses the payload's string form as JSON into a
            // RemoteServer.
            var payload = request.Payload.ToString().FromJson<Model.RemoteServer>();
            if (payload != null)
            {
                var mapper = new RemoteSmtpServerMapper();
                // The mapper writes into the existing SMTPServer instance, so there is no separate
                // add path: both request kinds overwrite the same object.
                mapper.Map(payload, DataLoggerRepository.Instance.SMTPServer);
                DataLoggerRepository.Instance.Save();
            }
            else
            {
                // When parsing gives null, the EPARAM result is set and Save is skipped, but the
                // response is still returned and published.
                response.Result = new ResponseDto("EPARAM");//Payload invalide
                _logger.Warn(string.Format("{0}::Unable to get the payload::Payload={1}", "AddUpdateSmtpServer", request.Payload));
            }

            _logger.Info(string.Format("{0}::Result={1}", "AddUpdateSmtpServer", response));
            return response;
        }
    }
}
