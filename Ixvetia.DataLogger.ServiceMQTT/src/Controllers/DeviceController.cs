/*
 * Keeps the repository's device table in line with MQTT add, update and delete requests. Start
 * subscribes at QoS AtMostOnce to the single-level forms of the three device topics. It routes
 * every client message whose topic starts with the Device prefix into OnMessage. OnMessage picks
 * AddUpdateDevice or RemoveDevice by topic prefix and publishes the returned response on the reply
 * topic. Both handlers change DataLoggerRepository.Instance.Devices and call Save to persist it.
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
using System.Reactive.Linq;

namespace Ixvetia.DataLogger.ServiceMQTT.Controllers
{
    /// <summary>
    /// Controlleur géré les appareils remontant les données.
    /// </summary>
    /// <seealso cref="Ixvetia.DataLogger.ServiceMQTT.Controllers.Controller" />
    class DeviceController : Controller
    {
        private static ILog _logger = LogManager.GetLogger(typeof(DeviceController));

        public DeviceController(IMQTTClient mqttClient) : base(mqttClient) { }

        public override void Start()
        {
            // With no client, Start logs an error and does nothing else, so the controller
            // receives no messages.
            if (this.MqttClient != null)
            {
                _logger.Info("Start DeviceController");
                this.MqttClient.Subscribe(Topic.AddSingleLevel(Topics.DeviceAdd), QoSLevel.AtMostOnce);
                this.MqttClient.Subscribe(Topic.AddSingleLevel(Topics.DeviceDelete), QoSLevel.AtMostOnce);
                this.MqttClient.Subscribe(Topic.AddSingleLevel(Topics.DeviceUpdate), QoSLevel.AtMostOnce);
                // The message stream is filtered here by the Device prefix. The Rx subscription
                // returned is not stored, and Stop only unsubscribes the three topics.
                this.MqttClient.OnMessage.Where(requestMessage => requestMessage.Topic.StartsWith(Topics.Device)).Subscribe(requestMessage => this.OnMessage(requestMessage));
            }
            else
            {
                _logger.Error("Unable to start DeviceController. The mqqtclient is null");
            }
        }

        public override void Stop()
        {
            if (this.MqttClient != null)
            {
                _logger.Info("Stop DeviceController");
                this.MqttClient.Unsubscribe(Topic.AddSingleLevel(Topics.DeviceAdd));
                this.MqttClient.Unsubscribe(Topic.AddSingleLevel(Topics.DeviceDelete));
                this.MqttClient.Unsubscribe(Topic.AddSingleLevel(Topics.DeviceUpdate));
            }
        }

        protected override void OnMessage(PublishEventArgs requestMessage)
        {
            // Stays null when the topic matches none of the three prefixes, which suppresses the
            // reply below.
            ResponseMessageMQTT response = null;
            try
            {
                if (requestMessage.Topic.StartsWith(Topics.DeviceAdd) || requestMessage.Topic.StartsWith(Topics.DeviceUpdate))
                {
                    response = this.AddUpdateDevice(requestMessage);
                }
                else if (requestMessage.Topic.StartsWith(Topics.DeviceDelete))
                {
                    response = this.RemoveDevice(requestMessage);
                }

                if (response != null)
                {
                    MqttClient.Publish<ResponseMessageMQTT>(Topic.InsertReply(requestMessage.Topic), response);
                }
            }
            catch (Exception e)
            {
                _logger.Error(string.Format("Unable to handle the message::Topic={0}::Messsage={1}", requestMessage.Topic, requestMessage.Message), e);
            }
        }

        private ResponseMessageMQTT AddUpdateDevice(PublishEventArgs requestMessage)
        {
            _logger.Info(string.Format("{0}::Request={1}", "AddUpdateDevice", requestMessage.Message));
            var request = requestMessage.MessageAs<RequestMessageMQTT>();
            // The request key is set through an object initializer rather than the constructor,
            // and this handler assigns no Result.
            var response = new ResponseMessageMQTT(this.MqttClient.ClientId) { Key = request.Key };
            var mapper = new DeviceMapper();
            var device = request.Payload as Model.Device;
            EnergyServer.Model.Device item;
            // A device found by the payload's DeviceId is overwritten in place by the second Map
            // overload. Otherwise a new entity is mapped and added under the mapped item's Id.
            if (!DataLoggerRepository.Instance.Devices.TryGetValue(device.DeviceId, out item))
            {
                item = mapper.Map(device);
                DataLoggerRepository.Instance.Devices.TryAdd(item.Id, item);
            }
            else
            {
                mapper.Map(device, item);
            }

            // Save runs on both paths, so every handled add or update request persists the
            // repository.
            DataLoggerRepository.Instance.Save();

            _logger.Info(string.Format("{0}::Result={1}", "AddUpdateDevice", response));
            return response;
        }

        private ResponseMessageMQTT RemoveDevice(PublishEventArgs requestMessage)
        {
            _logger.Info(string.Format("{0}::Request={1}", "RemoveDevice", requestMessage.Message));

            var request = requestMessage.MessageAs<RequestMessageMQTT>();
            // Like the other replies, this response carries the request key.
            var response = new ResponseMessageMQTT(this.MqttClient.ClientId) { Key = request.Key };

            // The payload is read as a DeviceIdentifier, and only its DeviceId is used.
            var deviceId = request.Payload as DeviceIdentifier;
            EnergyServer.Model.Device item;
            // TryRemove returns false for an unknown id. The repository is then not saved, but the
            // same response is still returned, so deleting a missing device also gets a reply.
            if (DataLoggerRepository.Instance.Devices.TryRemove(deviceId.DeviceId, out item))
            {
                DataLoggerRepository.Instance.Save();
            }

            _logger.Info(string.Format("{0}::Result={1}", "RemoveDevice", response));
            return response;
        }
    }
}
