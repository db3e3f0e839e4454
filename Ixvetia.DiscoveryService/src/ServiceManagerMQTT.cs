/*
 * Single process-wide holder that creates an MQTT client, connects it under a fixed client id and
 * starts a DeviceController on it. Stop stops only the controller, which unsubscribes from the
 * discovery topic.
 */
using Ixvetia.Framework.MQTT;

namespace Ixvetia.DiscoveryService
{
    internal class ServiceManagerMQTT
    {
        private static ServiceManagerMQTT _instance = new ServiceManagerMQTT();

        private ServiceManagerMQTT()
        {
        }

        public static ServiceManagerMQTT Instance
        {
            get { return _instance; }
        }

        public void Start()
        {
            _mqttClient = new MQTTClient();
            _mqttClient.Connect(_clientId);

            _deviceController = new DeviceController(_mqttClient);
            _deviceController.Start();
        }

        public void Stop()
        {
            // Before Start has run, the controller is null and this does nothing.
            _deviceController?.Stop();
        }

        private MQTTClient _mqttClient;
        private DeviceController _deviceController;
        /// <summary>
        /// Every connection from this service uses this same id.
        /// </summary>
        private const string _clientId = "ixvetia-auto-discovery";
    }
}
