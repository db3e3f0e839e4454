/*
 * Answers MQTT device-discovery requests with the list of devices known to AutoDiscoveryManager,
 * publishing each reply on a topic derived from the request topic. Start subscribes the client to
 * the discovery topic, as shaped by Topic.AddSingleLevel, and routes matching incoming messages to
 * OnMessage. OnMessage delegates to DiscoverDevice and publishes its result. Stop unsubscribes
 * from the same topic. The client is passed in and is never created or disconnected here.
 */
using System;
using System.Linq;
using System.Reactive.Linq;
using log4net;
using Ixvetia.Framework.Extension;
using Ixvetia.Framework.MQTT;

namespace Ixvetia.DiscoveryService
{
    /// <summary>
    /// Controller Class or message MQTT
    /// </summary>
    internal class DeviceController
    {
        /// <summary>
        /// May be null; Start and Stop then only log or do nothing.
        /// </summary>
        private IMQTTClient _mqttClient;

        public DeviceController(IMQTTClient mqttClient)
        {
            _mqttClient = mqttClient;
        }

        /// <summary>
        /// Start listening.
        /// </summary>
        public void Start()
        {
            if (_mqttClient != null)
            {
                _logger.Info("Start DeviceController");

                _mqttClient.Subscribe(Topic.AddSingleLevel(DeviceDiscoveryTopic), QoSLevel.AtMostOnce);

                // The client's message stream carries messages from every topic it receives, so
                // only topics beginning with the discovery prefix reach OnMessage.
                _mqttClient.OnMessage.
                    Where(requestMessage => requestMessage.Topic.StartsWith(DeviceDiscoveryTopic))
                    .Subscribe(requestMessage => OnMessage(requestMessage));
            }
            else
            {
                _logger.Error("Unable to start DeviceController. The mqqtclient is null");
            }
        }

        public void Stop()
        {
            if (_mqttClient != null)
            {
                _logger.Info("Stop DeviceController");

                _mqttClient.Unsubscribe(Topic.AddSingleLevel(DeviceDiscoveryTopic));
            }
        }

        /// <summary>
        /// Exceptions from discovery or publishing are logged with the request's topic and message
        /// and are not rethrown out of the stream handler.
        /// </summary>
        protected void OnMessage(PublishEventArgs requestMessage)
        {
            ResponseMessageMQTT responseMessage = null;

            try
            {
                if (requestMessage.Topic.StartsWith(DeviceDiscoveryTopic))
                {
                    responseMessage = DiscoverDevice(requestMessage);
                }

                // Send the response to the replyTo Topic.
                if (responseMessage != null)
                    _mqttClient.Publish(Topic.InsertReply(requestMessage.Topic), responseMessage);
            }
            catch (Exception ex)
            {
                _logger.Error(
                    $"Unable to handle the message::" + $"Topic={requestMessage.Topic}::" +
                    $"Messsage={requestMessage.Message}", ex);
            }
        }

        private ResponseMessageMQTT DiscoverDevice(PublishEventArgs requestMessage)
        {
            _logger.Info($"DiscoverDevice::Request={requestMessage.Message}");

            // The request message's Payload, when present, is read as JSON describing a gateway
            // address.
            var message = requestMessage.MessageAs<RequestMessageMQTT>();

            var responseMessage = new ResponseMessageMQTT(_mqttClient.ClientId);
            // With no payload, gateway is null and every known device is returned.
            var gateway = message.Payload?.ToString().FromJson<DeviceAddress>();
            var devices = default(System.Collections.Generic.List<DiscoveredDevice>);

            if (gateway == null)
            {
                devices = AutoDiscoveryManager.Instance.AutoDiscoveryDevices;
            }
            else
            {
                // Keeps only the entries whose AddressIP equals the requested gateway's.
                devices = AutoDiscoveryManager.Instance.AutoDiscoveryDevices
                    .Where(item => item.AddressIP == gateway.AddressIP).ToList();

                // When no known entry matches, a search on that IP runs and its result replaces
                // the empty list. For example, a gateway with no known entries triggers
                // Search(gateway.AddressIP).
                if (devices != null && !devices.Any())
                {
                    devices = AutoDiscoveryManager.Instance.Search(gateway.AddressIP);
                }
            }

            responseMessage.Payload = new DiscoveryResultMessage() {Devices = devices};

            _logger.Info($"DiscoverDevice::Result={responseMessage}");
            _logger.Info($"DiscoverDevice::Gateway={((DiscoveryResultMessage) responseMessage.Payload).Devices.Count}");

            // Logs each gateway and then each of its child devices. For example, two gateways, the
            // first with 3 children, give a gateway line, three device lines, then the second
            // gateway's lines.
            foreach (var item in ((DiscoveryResultMessage) responseMessage.Payload).Devices)
            {
                _logger.Info($"\tGateway={item.AddressIP}::Devices={item.Child.Count}");
                
                foreach (var device in item.Child)
                {
                    _logger.Info($"\t\tDevice={device.FriendlyName}::AddressIP={device.AddressIP}::AddressModbus={device.AddressModbus}::Devices={device.Child.Count}");
                }
            }

            return responseMessage;
        }

        #region consts

        /// <summary>
        /// Prefix used for subscribing, for filtering incoming messages and as the request topic
        /// that Topic.InsertReply turns into the reply topic.
        /// </summary>
        private const string DeviceDiscoveryTopic = "energy-server/device/discover";

        #endregion

        private static ILog _logger = LogManager.GetLogger(typeof(DeviceController));
    }
}
