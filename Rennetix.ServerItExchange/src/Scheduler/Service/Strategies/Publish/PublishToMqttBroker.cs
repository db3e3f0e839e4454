/*
 * Publishes schedule data records and event point values to an MQTT broker, then blocks until a
 * matching reply arrives or 30 seconds pass. One shared instance connects with a fixed client id
 * and subscribes to both reply wildcard topics before any publication can happen. Each Publish
 * overload builds a message, appends a correlation id to its send topic through
 * Topic.AddCorrelationId, and hands it to PublishAndWaitReply. That method waits on the client's
 * message stream for the topic Topic.InsertReply derives from the send topic. The record overload
 * reports outcome and timing through TreatEndDataInsert, while the event overload returns the
 * reply's Success flag.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using Ixvetia.Framework.MQTT;
using Fenvovio.ServerIT.Services.InputFacade;
using Ixvetia.Scheduler.MQTT.Message;
using Ixvetia.Framework.Extension;
using Rennetix.ScheduleWCFSidesItf;
using System.Reactive.Linq;

namespace Rennetix.ServerItExchange.Scheduler.Service.Strategies.Publish
{
    internal class PublishToMqttBroker : DataPublicationStrategy
    {
        /// <summary>
        /// The static field initializer builds this instance, so the connection and both
        /// subscriptions are made once, when the type is initialized.
        /// </summary>
        public static PublishToMqttBroker Instance => s_singleton;

        private ILog _logger = LogManager.GetLogger(typeof(PublishToMqttBroker));

        /// <summary>
        /// Fixed client id passed to Connect.
        /// </summary>
        const string _clientId = "ixvetia-ras-scheduler";
        
        /// <summary>
        /// Prefix to which the action config's ClientId is appended, e.g. ClientId "abc" gives
        /// "ras/schedule/data/publish/abc" before the correlation id is added.
        /// </summary>
        public const string ScheduleDataPublish = "ras/schedule/data/publish/";
        /// <summary>
        /// "+" is the MQTT single-level wildcard, so this matches any reply topic with one level
        /// before and one level after "reply" under the publish prefix.
        /// </summary>
        public const string ScheduleDataPublishReplyAll = "ras/schedule/data/publish/+/reply/+";

       
        public const string AlarmServerPublish = "internal/alarm/publish";        
        public const string AlarmServerPublishhReplyAll = "internal/alarm/publish/reply/+";

        /// <summary>
        /// Subscribing here, before any publication, is what lets PublishAndWaitReply see replies
        /// at all; with AtMostOnce a lost reply is not redelivered and the wait ends by timeout.
        /// </summary>
        private PublishToMqttBroker()
        {
            _mqttClient = new MQTTClient();
            _mqttClient.Connect(_clientId);
            _mqttClient.Subscribe(ScheduleDataPublishReplyAll, QoSLevel.AtMostOnce);
            _mqttClient.Subscribe(AlarmServerPublishhReplyAll, QoSLevel.AtMostOnce);
        }

        private MQTTClient _mqttClient;

        /// <summary>
        /// Returns true once PublishAndWaitReply returns without throwing; the reply's content is
        /// not checked. A null or empty list returns false without publishing and without calling
        /// TreatEndDataInsert.
        /// </summary>
        public override bool Publish(List<DataRecordByRef> records, ActionConfigServiceServerItBase actionConfig)
        {
            bool result = false;

            long duration = 0;
            DateTime startUtc = DateTime.Now;
            try
            {
                if (!records.IsNullOrEmpty())
                {
                    // Runs before CreateMessageReadDataResponse, which reads each record's
                    // UTCDateTime into the message.
                    DataPublicationStrategy.UpdateRecordTimestamp( records );
                    var response = CreateMessageReadDataResponse(records, actionConfig);

                    // The cast throws if actionConfig is not an ActionConfig; that lands in the
                    // outer catch, not the inner one.
                    string sendTopic = Topic.AddCorrelationId(
                       $"{ScheduleDataPublish}{((ActionConfig)actionConfig).ClientId}");

                    try
                    {
                        // duration is passed by reference to Watch and then handed to
                        // TreatEndDataInsert on both the success and failure paths.
                        Watch(ref duration, () => {

                            PublishAndWaitReply(sendTopic, response);

                            result = true;
                            return result;

                        });
                        TreatEndDataInsert(null, startUtc, duration, records);
                    }

                    catch (Exception e)
                    {
                        // A reply timeout from PublishAndWaitReply arrives here, so it is reported
                        // with its message and logged.
                        TreatEndDataInsert(e.Message, startUtc, duration, records);
                        _logger.Error("Unable to send the message", e);
                    }
                }
            }
            catch(Exception e)
            {
                // Catches failures before sending, such as the cast or building the message, and
                // still reports them through TreatEndDataInsert.
                TreatEndDataInsert(e.Message, startUtc, duration, records);
                _logger.Error(e.Message);
            }
            return result;
        }




        /// <summary>
        /// Unlike the record overload, it publishes even an empty list and never calls
        /// TreatEndDataInsert. It returns false when there is no reply, when the reply is not a
        /// ResponseDto, when Success is null, or on any exception.
        /// </summary>
        public  bool Publish(List<EventPointValue> eventsToPublish, ActionConfigServiceServerItBase actionConfig)
        {
            // Nullable so that a missing reply or Success value can reach the final "?? false".
            bool? result = false;

            long duration = 0;
            try
            {
                var response = new ResponseMessageMQTT(BrokerConfiguration.ClientId)
                {
                    Payload = new EventPointValuePayload(eventsToPublish)
                };

                string sendTopic = Topic.AddCorrelationId(AlarmServerPublish);

                try
                {
                    result = Watch<bool?>(ref duration, () => {

                        return PublishAndWaitReply(sendTopic, response)?.MessageAs<ResponseDto>()?.Success;

                    });
                    
                }

                catch (Exception e)
                {
                    _logger.Error("Unable to send the message", e);
                }
            }
            catch (Exception e)
            {
                _logger.Error(e.Message);
            }
            return result ?? false;
        }



        /// <summary>
        /// Replay records each matching message from the moment Connect is called, so a reply
        /// arriving between Publish and FirstOrDefault is still delivered. Timeout raises an error
        /// if no matching message comes within 30 seconds, and FirstOrDefault rethrows it to the
        /// caller. Null is returned only if the stream completes without a match.
        /// </summary>
        private PublishEventArgs PublishAndWaitReply(string sendTopic, ResponseMessageMQTT response)
        {
            // The reply is listened for before the publication, so a quick reply is not missed.
            var reply = _mqttClient.OnMessage
            .Where(receivedMessage => receivedMessage.Topic == Topic.InsertReply(sendTopic))
            .Timeout(TimeSpan.FromSeconds(30))
            .Replay();

            // Disposing the connection ends the subscription after the first reply or the error.
            using (reply.Connect())
            {
                this._mqttClient.Publish<ResponseMessageMQTT>(sendTopic, response);
                return reply.FirstOrDefault();
            }
        }

        /// <summary>
        /// Null records are skipped. Records whose Reference matches no ConfEltList entry are
        /// logged and left out, so the payload can end up empty and is still sent.
        /// </summary>
        private ResponseMessageMQTT CreateMessageReadDataResponse(List<DataRecordByRef> records, ActionConfigServiceServerItBase actionConfig)
        {
            var readDataResult = new DataPointValuePayload();

            var response = new ResponseMessageMQTT(BrokerConfiguration.ClientId)
            {
                Payload = readDataResult
            };

            foreach (var record in records.Where(item => item != null))
            {
                // With duplicate ServerITReference values, the first entry wins.
                var actionConfigValue = actionConfig.ConfEltList.FirstOrDefault(item => item.ServerITReference == record.Reference);
                if (actionConfigValue !=null)
                {
                    var dataRecord = new ScheduleDataPointValue
                    {
                        At = record.UTCDateTime.ToUnixTimestamp(),
                        DataPointId = record.Reference,
                        DeviceId = actionConfig.DeviceId,
                        DataPointName = actionConfigValue.ServiceType?.Name ?? actionConfigValue.ServiceTypeName,
                        DataPointType = actionConfigValue.ServiceDataType,
                        Quality = (int)record.Quality,
                        Value = GetValue(record),
                        ValueType = GetValueType(record),
                        Reason = record.Reason
                    };
                    readDataResult.DataPoints.Add(dataRecord);
                }
                else
                {
                    _logger.ErrorFormat("Unable to find the Action with the reference '{0}'", record.Reference);
                }
            }

            return response;
        }

        /// <summary>
        /// StringValue wins when set. Otherwise a bool becomes "1" or "0", and an analog value is
        /// formatted with the invariant culture, e.g. 12.5 gives "12.5" rather than "12,5". With
        /// none of these, the empty or null StringValue is returned as is.
        /// </summary>
        private static string GetValue(DataRecordByRef item)
        {
            string value = item.StringValue;

            if (value.IsNullOrEmpty())
            {
                if (item.BoolValue.HasValue)
                {
                    value = Convert.ToInt16(item.BoolValue.Value).ToString();
                }
                else if (item.AnalogValue.HasValue)
                {
                    value = Convert.ToString(item.AnalogValue.Value, CultureInfo.InvariantCulture).ToString();
                }
            }

            return value;
        }

        /// <summary>
        /// BoolValue takes precedence over AnalogValue regardless of StringValue, so a record with
        /// both a string and a bool is typed Boolean.
        /// </summary>
        private static DataPointValueType GetValueType(DataRecordByRef item)
        {
            var valueType = item.BoolValue.HasValue ? DataPointValueType.Boolean :
                            item.AnalogValue.HasValue ? DataPointValueType.Numeric : DataPointValueType.Other;

            return valueType;
        }

        /// <summary>
        /// Because the constructor connects, a failure there surfaces as a
        /// TypeInitializationException on first use of the type.
        /// </summary>
        private static PublishToMqttBroker s_singleton = new PublishToMqttBroker();
    }
}
