/*
 * Handles MQTT requests that add or update a data publication schedule. OnMessage filters the
 * topic, and UpdateDataPublication turns the request's Scheduler payload into an entry of the
 * shared DataLoggerRepository and persists it. The response is then published on the reply form of
 * the request topic. Add and update take the same path: a scheduler already stored for the same
 * job is updated in place, and a missing one is created. Any exception is logged and no reply is
 * sent.
 */
using log4net;
using Ixvetia.DataLogger.ServiceMQTT.Mapping;
using Ixvetia.DataLogger.ServiceMQTT.Model;
using Ixvetia.EnergyServer.Infrastructure.Repository;
using Ixvetia.EnergyServer.Model;
using Ixvetia.Framework.MQTT;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ixvetia.DataLogger.ServiceMQTT.Controllers
{
    /// <summary>
    /// Recupère les demandes de publication des données.
    /// </summary>
    /// <seealso cref="Ixvetia.DataLogger.ServiceMQTT.Controllers.Controller" />
    class DataPublicationController : Controller
    {
        private static ILog _logger = LogManager.GetLogger(typeof(DataPublicationController));

        public DataPublicationController(IMQTTClient mqttClient) : base(mqttClient) { }

        public override void Start()
        {
            _logger.Info("Start DataPublicationController");
            Subscribe(Topics.DataPublication);
        }

        public override void Stop()
        {
            _logger.Info("Stop DataPublicationController");
            Unsubscribe(Topics.DataPublication);
        }

        protected override void OnMessage(PublishEventArgs requestMessage)
        {
            try
            {
                // Only the Add and Update topics are handled; any other topic under
                // DataPublication is ignored without a reply.
                if (requestMessage.Topic.StartsWith(Topics.DataPublicationAdd) || requestMessage.Topic.StartsWith(Topics.DataPublicationUpdate))
                {
                    var result = this.UpdateDataPublication(requestMessage);
                    // Publishing comes after the update, so when UpdateDataPublication throws, the
                    // catch below logs the error and the requester gets no reply.
                    MqttClient.Publish<ResponseMessageMQTT>(Topic.InsertReply(requestMessage.Topic), result);
                }
            }
            catch (Exception e)
            {
                _logger.Error(string.Format("Unable to handle the message::Topic={0}::Messsage={1}", requestMessage.Topic, requestMessage.Message), e);
            }
        }

        private ResponseMessageMQTT UpdateDataPublication(PublishEventArgs requestMessage)
        {
            _logger.Info(string.Format("{0}::Request={1}", "UpdateDataPublication", requestMessage.Message));

            var request = requestMessage.MessageAs<RequestMessageMQTT>();
            var response = new ResponseMessageMQTT(MqttClient.ClientId, request.Key);

            // The payload must already be a Scheduler object. Anything else, null included, makes
            // the 'as' cast yield null and takes the EPARAM branch, which still returns a
            // response.
            var payload = request.Payload as Model.Scheduler;
            if (payload != null)
            {
                var mapper = new SchedulerMapper();
                var id = mapper.IdentifierOf(payload.Job);
                // Schedulers is keyed by scheduler Id, not by job identifier, so finding the
                // scheduler for a job scans every stored value.
                var item = DataLoggerRepository.Instance.Schedulers.Values.FirstOrDefault(scheduler => scheduler.Job.Id == id);
                if (item == null)
                {
                    item = mapper.Map(payload);
                    // A new scheduler is stored under its own mapped Id, which later lookups do
                    // not use; they match on Job.Id instead.
                    DataLoggerRepository.Instance.Schedulers.TryAdd(item.Id, item);
                }
                else
                {
                    mapper.Map(payload, item);
                }
                // Save runs for both the created and the updated scheduler, but not in the EPARAM
                // branch.
                DataLoggerRepository.Instance.Save();
            }
            else
            {
                response.Result = new ResponseDto("EPARAM");//Payload invalide
                _logger.Warn(string.Format("{0}::Unable to get the payload::Payload={1}", "UpdateDataPublication", request.Payload));
            }

            _logger.Info(string.Format("{0}::Result={1}", "UpdateDataPublication", response));
            return response;
        }
    }
}
