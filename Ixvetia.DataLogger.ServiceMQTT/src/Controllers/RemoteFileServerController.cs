/*
 * Handles MQTT requests that add, update or deactivate remote file server entries in the shared
 * data logger repository. Start subscribes to the remote file server topic root and Stop
 * unsubscribes from it. OnMessage routes each incoming message by topic prefix to
 * AddUpdateFileServer or RemoveFileServer. Both handlers build a reply that echoes the request
 * key, parse the payload from JSON, find the stored server by its server type, change it and save
 * the whole repository. The reply carries EPARAM when parsing yields null, and it is published on
 * the request topic with the reply segment inserted.
 */
using log4net;
using Ixvetia.DataLogger.ServiceMQTT.Mapping;
using Ixvetia.DataLogger.ServiceMQTT.Model;
using Ixvetia.EnergyServer.Infrastructure.Repository;
using Ixvetia.EnergyServer.Model;
using Ixvetia.Framework.Extension;
using Ixvetia.Framework.MQTT;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ixvetia.DataLogger.ServiceMQTT.Controllers
{
    /// <summary>
    /// Récupère les informations des serveurs de fichier distant
    /// </summary>
    /// <seealso cref="Ixvetia.DataLogger.ServiceMQTT.Controllers.Controller" />
    class RemoteFileServerController : Controller
    {
        private static ILog _logger = LogManager.GetLogger(typeof(RemoteFileServerController));

        public RemoteFileServerController(IMQTTClient mqttClient) : base(mqttClient) { }

        public override void Start()
        {
            _logger.Info("Start RemoteFileServerController");
            Subscribe(Topics.RemoteFileServer);
        }

        public override void Stop()
        {
            _logger.Info("Stop RemoteFileServerController");
            Unsubscribe(Topics.RemoteFileServer);
        }

        protected override void OnMessage(PublishEventArgs requestMessage)
        {
            ResponseMessageMQTT response = null;
            try
            {
                // Matching is by prefix, so any subtopic below the add or update topic reaches the
                // same handler, and add and update are checked before delete.
                if (requestMessage.Topic.StartsWith(Topics.RemoteFileServerAdd) || requestMessage.Topic.StartsWith(Topics.RemoteFileServerUpdate))
                {
                    response = this.AddUpdateFileServer(requestMessage);
                }else if (requestMessage.Topic.StartsWith(Topics.RemoteFileServerDelete))
                {
                    response = this.RemoveFileServer(requestMessage);
                }

                // Topics under the root that match no action leave the response null, and no reply
                // is sent.
                if (response != null)
                {
                    MqttClient.Publish<ResponseMessageMQTT>(Topic.InsertReply(requestMessage.Topic), response);
                }
            }
            catch (Exception e)
            {
                // A failure in parsing, saving or publishing lands here and is only logged, so the
                // requester gets no reply at all.
                _logger.Error(string.Format("Unable to handle the message::Topic={0}::Messsage={1}", requestMessage.Topic, requestMessage.Message), e);
            }
        }

        private ResponseMessageMQTT AddUpdateFileServer(PublishEventArgs requestMessage)
        {
            _logger.Info(string.Format("{0}::Request={1}", "AddUpdateFileServer", requestMessage.Message));

            var request = requestMessage.MessageAs<RequestMessageMQTT>();
            // The reply carries this client's id and the request key; only the invalid payload
            // branch changes its Result.
            var response = new ResponseMessageMQTT(MqttClient.ClientId, request.Key);

            // The payload is turned into text and parsed again as JSON into a RemoteServer; a null
            // payload throws on ToString and is handled by the catch in OnMessage.
            var payload = request.Payload.ToString().FromJson<Model.RemoteServer>();
            if (payload != null)
            {
                var mapper = new RemoteFileServerMapper();
                // Remote servers are keyed by server type, so the store holds at most one per
                // type, and an add for an existing type updates it.
                var item = DataLoggerRepository.Instance.RemoteServers.Values.FirstOrDefault(server => server.ServerType == payload.ServerType);
                if (item == null)
                {
                    item = mapper.Map(payload);
                    DataLoggerRepository.Instance.RemoteServers.TryAdd(item.Id, item);
                }
                else
                {
                    // The existing instance is updated in place, so it stays the same object under
                    // the same dictionary key.
                    mapper.Map(payload, item);
                }

                // Saving runs after both the create and the update branch, so every accepted add
                // or update persists the whole repository.
                DataLoggerRepository.Instance.Save();
            }
            else
            {
                response.Result = new ResponseDto("EPARAM");//Payload invalide
                _logger.Warn(string.Format("{0}::Unable to get the payload::Payload={1}", "AddUpdateFileServer", request.Payload));
            }

            _logger.Info(string.Format("{0}::Result={1}", "AddUpdateFileServer", response));
            return response;
        }

        private ResponseMessageMQTT RemoveFileServer(PublishEventArgs requestMessage)
        {
            _logger.Info(string.Format("{0}::Request={1}", "RemoveFileServer", requestMessage.Message));

            var request = requestMessage.MessageAs<RequestMessageMQTT>();
            var response = new ResponseMessageMQTT(MqttClient.ClientId, request.Key);

            // The delete payload is parsed as an identifier that holds only the server type.
            var payload = request.Payload.ToString().FromJson<RemoteServerIdentifier>();
            if (payload != null)
            {
                var mapper = new RemoteFileServerMapper();
                // The lookup uses the same server type rule as add and update, so delete acts on
                // the entry that add would update.
                var item = DataLoggerRepository.Instance.RemoteServers.Values.FirstOrDefault(server => server.ServerType == payload.ServerType);
                // Delete does not remove the entry; it marks it inactive, so a later add for the
                // same type reactivates the stored one through the mapper.
                if (item != null)
                {
                    item.IsActive = false;
                    // If no entry has that type, nothing is changed or saved, and the reply is
                    // still sent without EPARAM.
                    DataLoggerRepository.Instance.Save();
                }
            }
            else
            {
                // EPARAM is set only when parsing yields null; an unknown server type is not
                // treated as an error.
                response.Result = new ResponseDto("EPARAM");//Payload invalide
                _logger.Warn(string.Format("{0}::Unable to get the payload::Payload={1}", "RemoveFileServer", request.Payload));
            }

            _logger.Info(string.Format("{0}::Result={1}", "RemoveFileServer", response));
            return response;
        }
    }
}
