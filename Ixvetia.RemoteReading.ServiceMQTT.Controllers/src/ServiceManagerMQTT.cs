using Ixvetia.Framework.MQTT;
using Ixvetia.RemoteReading.Client;
using Ixvetia.RemoteReading.Message;
using Ixvetia.RemoteReading.ServiceMQTT.Controllers;
using log4net;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace Ixvetia.RemoteReading.ServiceMQTT
{
    /// <summary>
    /// Process-wide singleton that owns the broker connection of the remote-reading API and every
    /// controller in this assembly; the controllers hand the requests they receive to the API
    /// through its clients and publish the replies.
    /// </summary>
    public class ServiceManagerMQTT
    {
        private static ILog _logger = LogManager.GetLogger(typeof(ServiceManagerMQTT));
        private const string _clientId = "ixvetia-ras-api";
        private static ServiceManagerMQTT _instance = new ServiceManagerMQTT();
        private MQTTClient _mqttClient;
        private List<Controller> _controllers = new List<Controller>();

        private ServiceManagerMQTT()
        {
        }

        public static ServiceManagerMQTT Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// Connects first, to the broker and to the API (which gives the session the requests go
        /// with); the replies are sent as this client, and its broker address (mqtt://...) goes
        /// with each request so that scheduled reads are published back over MQTT.
        /// </summary>
        public void Start()
        {
            _mqttClient = new MQTTClient();
            if (!_mqttClient.Connect(_clientId))
            {
                _logger.Error("Unable to connect to the MQTT broker");
            }

            MessageFactory.ClientId = _mqttClient.ClientId;
            MessageFactory.ClientAddress = _mqttClient.Address;
            // On a thread of its own: the starting thread keeps the transaction Mono's net.tcp
            // leaves on it (Transaction.Current), which this call would carry to the API, whose
            // calls to the Config service then wait out the send timeout.
            MessageFactory.SessionId = Task.Run(() =>
            {
                using (var client = new AuthentificationClient())
                {
                    return client.Contract.Connect(new RequestConnect(_mqttClient.ClientId)).Client.SessionID;
                }
            }).Result;

            _controllers = Assembly.GetExecutingAssembly().DefinedTypes
                        .Where(type => !type.IsAbstract)
                        .Where(type => typeof(Controller).IsAssignableFrom(type))
                        .Select(type => Activator.CreateInstance(type, _mqttClient))
                        .OfType<Controller>()
                        .ToList();
            _controllers.ForEach(controller => controller.Start());
        }

        public void Stop()
        {
            _controllers.ForEach(controller => controller.Stop());
            _mqttClient?.Disconnect();
        }
    }

    /// <summary>
    /// Request topics; a request is published on the topic followed by a correlation id and
    /// answered on the reply form of that topic (Topic.InsertReply).
    /// </summary>
    public static class Topics
    {
        public static readonly string ScheduleDataAdd = "ras/schedule/data/add";
        public static readonly string ScheduleDataUpdate = "ras/schedule/data/update";
        public static readonly string ScheduleDataRemove = "ras/schedule/data/remove";

        public static readonly string DataRead = "ras/data/read";
        public static readonly string DataWrite = "ras/data/write";
        public static readonly string DataCheck = "ras/data/check";
        public static readonly string ConfigurationRead = "ras/configuration/read";
        public static readonly string ConfigurationWrite = "ras/configuration/write";

        public static readonly string ModbusDataAdd = "ras/modbus/data/add";
        public static readonly string ModbusDataRemove = "ras/modbus/data/remove";

        public static readonly string DeviceAdd = "ras/device/add";
        public static readonly string DeviceUpdate = "ras/device/update";
    }
}
