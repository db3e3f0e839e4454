/*
 * Sends data point schedule requests to the RAS over MQTT and reports whether the RAS accepted
 * them. Each public call publishes a request on a topic made unique by a correlation id. It then
 * listens on the matching reply topic for one response and yields that response's Success flag.
 */
using log4net;
using Ixvetia.Framework.MQTT;
using Ixvetia.RemoteReading.MQTT.Message;
using System;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Threading.Tasks;

namespace Ixvetia.DataLogger.ServiceMQTT.RAS
{
    internal class RasClient
    {
        private static ILog _logger = LogManager.GetLogger(typeof(RasClient));

        private int _rasDataConfigurationReplyTimeout;
        private IMQTTClient _mqttClient;

        public RasClient(IMQTTClient mqttClient, int rasDataConfigurationReplyTimeout)
        {
            _mqttClient = mqttClient;
            _rasDataConfigurationReplyTimeout = rasDataConfigurationReplyTimeout;
        }

        /// <summary>
        /// Add, update and delete differ only in topic and payload; each task ends with the RAS
        /// answer, or faults when none comes in time.
        /// </summary>
        public Task<bool> AddDataPoint(PayloadScheduleDataPoint requestPayload)
        {
            _logger.Debug($"AddDataPoint::Payload=[{requestPayload}]");

            var topic = SendRequestToRas(Topics.ScheduleDataAdd, requestPayload);

            return WaitForResponse(topic);
        }

        public Task<bool> UpdateDataPoint(PayloadScheduleDataPoint requestPayload)
        {
            _logger.Debug($"UpdateDataPoint::Payload=[{requestPayload}]");

            var topic = SendRequestToRas(Topics.ScheduleDataUpdate, requestPayload);

            return WaitForResponse(topic);
        }

        public Task<bool> DeleteDataPoint(PayloadScheduleDataPointId requestPayload)
        {
            _logger.Debug($"DeleteDataPoint::requestPayload=[{requestPayload}]");

            var topic = SendRequestToRas(Topics.ScheduleDataRemove, requestPayload);

            return WaitForResponse(topic);
        }

        private string SendRequestToRas(string topic, Payload requestPayload)
        {
            var request = new RequestMessageMQTT() { Sender = _mqttClient.ClientId, Payload = requestPayload };
            // The correlated topic is returned so WaitForResponse can derive the reply topic that
            // belongs to this one request.
            var topicWithCorrelation = Topic.AddCorrelationId(topic);

            _mqttClient.Publish(topicWithCorrelation, request);

            return topicWithCorrelation;
        }

        private async Task<bool> WaitForResponse(string topic)
        {
            var replyTopic = Topic.InsertReply(topic);            

            // Keeps only messages on the reply topic and takes the first one. If none arrives
            // within 30 seconds, Timeout raises TimeoutException, which faults the returned task.
            var result = await _mqttClient.OnMessage.Where(receivedMessage => receivedMessage.Topic == replyTopic)
                                              .Timeout(TimeSpan.FromSeconds(30))
                                              .Take(1)
                                              .Select(item => item.MessageAs<ResponseMessageMQTT>().Result.Success)
                                              .ToTask();

            return result;
        }
    }
}
