/*
 * Applies MQTT add and update requests to the local server's descriptive data. OnMessage accepts
 * only the LocalServerAdd and LocalServerUpdate topics. AddUpdateLocalServer copies the name and
 * site name from the JSON payload onto the single Server object of DataLoggerRepository and saves
 * it, and the response goes out on the reply topic. Add and update behave identically because
 * there is only one server record to overwrite.
 */
using log4net;
using Ixvetia.DataLogger.ServiceMQTT.Mapping;
using Ixvetia.DataLogger.ServiceMQTT.Model;
using Ixvetia.EnergyServer.Infrastructure.Repository;
using Ixvetia.EnergyServer.Model;
using Ixvetia.Framework.Extension;
using Ixvetia.Framework.MQTT;
using System;

namespace Ixvetia.DataLogger.ServiceMQTT.Controllers
{
    /// <summary>
    /// Recupère les informations du serveur.
    /// </summary>
    /// <seealso cref="Ixvetia.DataLogger.ServiceMQTT.Controllers.Controller" />
    class LocalServerController : Controller
    {
        private static ILog _logger = LogManager.GetLogger(typeof(LocalServerController));

        public LocalServerController(IMQTTClient mqttClient) : base(mqttClient) { }

        public override void Start()
        {
            _logger.Info("Start LocalServerController");
            Subscribe(Topics.LocalServer);
        }

        public override void Stop()
        {
            _logger.Info("Stop LocalServerController");
            Unsubscribe(Topics.LocalServer);
        }

        protected override void OnMessage(PublishEventArgs requestMessage)
        {
            ResponseMessageMQTT response = null;
            try
            {
                if (requestMessage.Topic.StartsWith(Topics.LocalServerAdd) || requestMessage.Topic.StartsWith(Topics.LocalServerUpdate))
                {
                    response = this.AddUpdateLocalServer(requestMessage);
                    // Published only after the handler returns; an exception skips this line and
                    // is only logged.
                    MqttClient.Publish<ResponseMessageMQTT>(Topic.InsertReply(requestMessage.Topic), response);
                }
            }
            catch (Exception e)
            {
                _logger.Error(string.Format("Unable to handle the message::Topic={0}::Messsage={1}", requestMessage.Topic, requestMessage.Message), e);
            }
        }

        private ResponseMessageMQTT AddUpdateLocalServer(PublishEventArgs requestMessage)
        {
            _logger.Info(string.Format("{0}::Request={1}", "AddUpdateLocalServer", requestMessage.Message));

            var request = requestMessage.MessageAs<RequestMessageMQTT>();
            var response = new ResponseMessageMQTT(MqttClient.ClientId, request.Key);

            // The payload is turned into text and parsed as JSON, so it is rebuilt as a
            // LocalServer rather than cast to one.
            var payload = request.Payload.ToString().FromJson<Model.LocalServer>();
            if (payload != null)
            {
                // Only Name and SiteName are copied; every other property of the stored Server
                // keeps its value.
                DataLoggerRepository.Instance.Server.Name = payload.Name;
                DataLoggerRepository.Instance.Server.SiteName = payload.SiteName;

                DataLoggerRepository.Instance.Save();
            }
            else
            {
                // A null parse result sets the EPARAM result and skips Save, but the response is
                // still returned and published.
                response.Result = new ResponseDto("EPARAM");//Payload invalide
                _logger.Warn(string.Format("{0}::Unable to get the payload::Payload={1}", "AddUpdateLocalServer", request.Payload));
            }

            _logger.Info(string.Format("{0}::Result={1}", "AddUpdateLocalServer", response));
            return response;
        }
    }
}
