/*
 * Receives scheduled data point values published over MQTT for this client, converts them to
 * EnergyData and pushes them to subscribers of Events as one EventEnergyDataCollection per
 * message. Start subscribes to the client-specific publish topic and routes matching messages to
 * OnMessage, which calls ScheduleDataPublish and publishes its response on the reply form of the
 * request topic.
 */
using log4net;
using Ixvetia.EnergyServer.CEP.Core;
using Ixvetia.EnergyServer.Infrastructure.Event;
using Ixvetia.Framework.MQTT;
using Ixvetia.Scheduler.MQTT.Message;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using Ixvetia.Framework.Extension;

namespace Ixvetia.DataLogger.ServiceMQTT.Controllers
{
  /// <summary>
  /// Handle the published DataPoints values
  /// </summary>
  class DataPointValueController : Controller
  {
    private static ILog _logger = LogManager.GetLogger(typeof(DataPointValueController));

    private readonly string _publishTopic;

    /// <summary>
    /// Creates a new instance of <see cref="DataPointValueController"/>
    /// </summary>
    public DataPointValueController(IMQTTClient mqttClient)
      : base(mqttClient)
    {
      // The trailing + is an MQTT single-level wildcard, so any one sub-topic under this client's
      // publish prefix is received.
      this._publishTopic = $"{Topics.ScheduleDataPublish}{this.MqttClient.ClientId}/+";
      this.Events = new EventSource<EventEnergyDataCollection>();
      // The Subject serves both as the observable that subscribers attach to and as the observer
      // ScheduleDataPublish pushes into.
      this.Events.Source = new Subject<EventEnergyDataCollection>();
    }

    /// <summary>
    /// Data recieved event
    /// </summary>
    public EventSource<EventEnergyDataCollection> Events { get; private set; }

    /// <summary>
    /// <see cref="Controller.Start"/>
    /// </summary>
    public override void Start()
    {
      if (this.MqttClient != null)
      {
        _logger.Info($"Start DataPointValueController");
        this.MqttClient.Subscribe(this._publishTopic, QoSLevel.AtMostOnce);
        this.MqttClient.OnMessage.Where(requestMessage => requestMessage.Topic.StartsWith(Topics.ScheduleDataPublish)).Subscribe(requestMessage => this.OnMessage(requestMessage));
      }
      else
      {
        _logger.Error($"Unable to start DataPointValueController. The mqqtclient is null");
      }
    }

    /// <summary>
    /// <see cref="Controller.Stop"/>
    /// </summary>
    public override void Stop()
    {
      if (this.MqttClient != null)
      {
        _logger.Info($"Stop DataPointValueController");
        this.MqttClient.Unsubscribe(this._publishTopic);
      }
    }

    #region Message handlers
    protected override void OnMessage(PublishEventArgs requestMessage)
    {
      Stopwatch watch = Stopwatch.StartNew();
      ResponseMessageMQTT resultMessage = null;

      _logger.Debug($"OnMessage::Topic={requestMessage.Topic}");

      try
      {
        // An exception from ScheduleDataPublish is logged and no reply is published for that
        // message.
        if (requestMessage.Topic.StartsWith(Topics.ScheduleDataPublish))
        {
          resultMessage = this.ScheduleDataPublish(requestMessage);
          this.MqttClient.Publish<ResponseMessageMQTT>(Topic.InsertReply(requestMessage.Topic), resultMessage);
        }
      }
      catch (Exception ex)
      {
        _logger.Error($"Unable to handle the message::Topic={requestMessage.Topic}::Messsage={requestMessage.Message}", ex);
      }

      _logger.Debug($"OnMessage done::Topic={requestMessage.Topic}::=Elapsed={watch.Elapsed}");
    }

    /// <summary>
    /// Schedule data publish request handler
    /// </summary>
    private ResponseMessageMQTT ScheduleDataPublish(PublishEventArgs requestMessage)
    {
      _logger.Info($"{nameof(this.ScheduleDataPublish)}::Request={requestMessage.Message}");
      var request = requestMessage.MessageAs<RequestMessageMQTT>();
      var result = new ResponseMessageMQTT(this.MqttClient.ClientId, request.Key);
      // A payload of another type leaves payload null, so reading DataPoints throws and OnMessage
      // handles it.
      var payload = request.Payload as DataPointValuePayload;
      List<EnergyData> energyDataCollection = payload.DataPoints.Select(dataPointValue =>
      {
        // Quality and At must be present, since a null in either makes .Value throw and abandons
        // the whole message; Value is converted with the invariant culture, so "12.5" parses as
        // 12.5 on any locale.
        var energyData = new EnergyData()
        {
          Key = dataPointValue.DataPointId,
          Quality = (byte)dataPointValue.Quality.Value,
          Reason = dataPointValue.Reason,
          TimeStamp = dataPointValue.At.Value.FromUnixTimestamp(),
          Value = Convert.ToDouble(dataPointValue.Value, CultureInfo.InvariantCulture)
        };

        return energyData;
      }).ToList();

      // An empty DataPoints list raises no event, but a reply is still sent.
      if (energyDataCollection.Any())
      {
        var eventEnergyDataCollection = new EventEnergyDataCollection(energyDataCollection);
        // If the source cannot be taken as an observer, the null-conditional call skips the event
        // without error.
        this.Events.Source.AsObserver<EventEnergyDataCollection>()?.OnNext(eventEnergyDataCollection);
      }

      return result;
    }
    #endregion
  }
}
