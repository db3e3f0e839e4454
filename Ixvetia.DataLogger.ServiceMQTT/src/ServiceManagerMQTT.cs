/*
 * Owns one MQTT connection and the controllers that use it. Start connects, uses reflection to
 * build every concrete Controller type in this assembly around the shared client, starts them all,
 * then exposes the DataPointValueController's event source as Events. Stop stops the controllers
 * first and then disconnects the client. Topics builds the topic strings from a few roots.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Ixvetia.DataLogger.ServiceMQTT.Controllers;
using Ixvetia.Framework.MQTT;
using Ixvetia.RemoteReading.MQTT.Message;
using Ixvetia.EnergyServer.CEP.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using log4net;
using Ixvetia.EnergyServer.Infrastructure.Event;

namespace Ixvetia.DataLogger.ServiceMQTT
{
    public class ServiceManagerMQTT
    {
        private MQTTClient _mqttClient;
        /// <summary>
        /// Client id passed to Connect, identifying this service on the broker.
        /// </summary>
        private const string _clientId = "ixvetia-data-logger";
        private List<Controller> _controllers = new List<Controller>();

        /// <summary>
        /// Eagerly created singleton; the private constructor leaves all setup to Start.
        /// </summary>
        private static ServiceManagerMQTT _instance = new ServiceManagerMQTT();
        private ServiceManagerMQTT()
        {
        }

        public static ServiceManagerMQTT Instance
        {
            get
            {
                return _instance;
            }
        }

        /// <summary>
        /// Null until Start has run; afterwards it is the event source of the
        /// DataPointValueController.
        /// </summary>
        public EventSource<EventEnergyDataCollection> Events { get; private set; }

        public void Start()
        {
            _mqttClient = new MQTTClient();
            var isConnected = _mqttClient.Connect(_clientId);

            // Every non-abstract type deriving from Controller is instantiated with the client as
            // its only constructor argument, so each such type needs a constructor accepting it,
            // or Activator throws.
            _controllers = Assembly.GetExecutingAssembly().DefinedTypes
                        .Where(type => !type.IsAbstract)
                        .Where(type => typeof(Controller).IsAssignableFrom(type))
                        .Select(type => Activator.CreateInstance(type, _mqttClient))
                        .OfType<Controller>()
                        .ToList();
            _controllers.ForEach(controller => controller.Start());

            // Requires a DataPointValueController among them; without one, FirstOrDefault returns
            // null and reading Events throws NullReferenceException.
            Events = _controllers.OfType<DataPointValueController>().FirstOrDefault().Events;
        }

        /// <summary>
        /// Calling Stop before Start throws, since _mqttClient is only created in Start.
        /// </summary>
        public void Stop()
        {
            _controllers?.ForEach(controller => controller.Stop());

            _mqttClient.Disconnect();
        }
    }

    /// <summary>
    /// Topic strings come from three roots, internal/broadcast, energy-server and
    /// energy-server/data-logger; for example, DeviceAdd is internal/broadcast/device/add.
    /// </summary>
    public static class Topics
    {
        public static readonly string InternalTopicBroadcast = "internal/broadcast";
        public static readonly string EnergyServerTopic = "energy-server";
        public static readonly string DataLoggerTopic = $"{EnergyServerTopic}/data-logger";

        public static readonly string Configuration = $"{InternalTopicBroadcast}/configuration";
        public static readonly string ConfigurationReset = $"{Configuration}/reset";

        public static readonly string Device = $"{InternalTopicBroadcast}/device";
        public static readonly string DeviceAdd = $"{Device}/add";
        public static readonly string DeviceUpdate = $"{Device}/update";
        public static readonly string DeviceDelete = $"{Device}/delete";

        public static readonly string Data = $"{InternalTopicBroadcast}/data-point";
        public static readonly string DataAdd = $"{Data}/add";
        public static readonly string DataUpdate = $"{Data}/update";
        public static readonly string DataDelete = $"{Data}/delete";
        /// <summary>
        /// Each + is an MQTT single-level wildcard, so this pattern matches any topic exactly two
        /// levels below internal/broadcast/data-point.
        /// </summary>
        public static readonly string DataPointAllRequest = $"{Data}/+/+";

        public static readonly string RemoteFileServer = $"{DataLoggerTopic}/file-server";
        public static readonly string RemoteFileServerAdd = $"{RemoteFileServer}/add";
        public static readonly string RemoteFileServerUpdate = $"{RemoteFileServer}/update";
        public static readonly string RemoteFileServerDelete = $"{RemoteFileServer}/delete";
        public static readonly string RemoteFileServerAllRequest = $"{RemoteFileServer}/+/+";

        public static readonly string DataPublication = $"{DataLoggerTopic}/data-publication";
        public static readonly string DataPublicationAdd = $"{DataPublication}/add";
        public static readonly string DataPublicationUpdate = $"{DataPublication}/update";

        public static readonly string RemoteSmtpServer = $"{EnergyServerTopic}/smtp-server";
        public static readonly string RemoteSmtpServerAdd = $"{RemoteSmtpServer}/add";
        public static readonly string RemoteSmtpServerUpdate = $"{RemoteSmtpServer}/update";

        public static readonly string LocalServer = $"{EnergyServerTopic}/server";
        public static readonly string LocalServerAdd = $"{LocalServer}/add";
        public static readonly string LocalServerUpdate = $"{LocalServer}/update";

        /// <summary>
        /// RAS request topics; RasClient adds a correlation id before publishing and waits on the
        /// reply form of that topic.
        /// </summary>
        public static readonly string ScheduleDataAdd = $"ras/schedule/data/add";
        public static readonly string ScheduleDataUpdate = $"ras/schedule/data/update";
        public static readonly string ScheduleDataRemove = $"ras/schedule/data/remove";
        /// <summary>
        /// Ends with a slash, so text appended to it forms a further topic level.
        /// </summary>
        public static readonly string ScheduleDataPublish = $"ras/schedule/data/publish/";
    }
}
