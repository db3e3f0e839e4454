/*
 * Keeps the data logger's variable repository and the RAS scheduler in step with data point
 * configuration requests received over MQTT. Start routes each message whose topic begins with
 * Topics.Data to OnMessageAsync. That method sends add and update requests to AddUpdateData and
 * delete requests to RemoveData, then publishes the returned response on the reply form of the
 * request topic. AddUpdateData picks AddData or UpdateData by whether the data point id is already
 * in DataLoggerRepository.Instance.Variables. Both normalise the configuration, map it to a
 * Variable, call the RAS client and save the repository. Removal also drops the stored last sample
 * timestamp for the id.
 */
using log4net;
using Ixvetia.EnergyServer.Infrastructure.Event;
using Ixvetia.EnergyServer.Infrastructure.Repository;
using Ixvetia.EnergyServer.Model;
using Ixvetia.EnergyServer.Framework;
using Ixvetia.Framework.Extension;
using Ixvetia.Framework.MQTT;
using Ixvetia.DataLogger.ServiceMQTT.Mapping;
using Ixvetia.DataLogger.ServiceMQTT.Model;
using Ixvetia.DataLogger.ServiceMQTT.RAS;
using Ixvetia.EnergyServer.Infrastructure;
using Ixvetia.RemoteReading.MQTT.Message;
using DataPointType = Ixvetia.RemoteReading.MQTT.Message.DataPointType;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;

namespace Ixvetia.DataLogger.ServiceMQTT.Controllers
{
  /// <summary>
  /// Handle request orientated to the DataPoints configuration
  /// </summary>
  class DataPointController : Controller
  {
    private static ILog _logger = LogManager.GetLogger(typeof(DataPointController));

    private readonly RasClient _rasClient;

    /// <summary>
    /// Creates a new instance of <see cref="DataPointController"/>
    /// </summary>
    public DataPointController(IMQTTClient mqttClient)
      : base(mqttClient)
    {
      // A single RasClient built on the same MQTT client serves every add, update and delete
      // request handled by this controller.
      this._rasClient = new RasClient(mqttClient, 5000);
    }

    /// <summary>
    /// <see cref="Controller.Start"/>
    /// </summary>
    public override void Start()
    {
      if (this.MqttClient != null)
      {
        _logger.Info($"Start DataPointController");
        // The three schedule topics are subscribed in their retry/single-level form, and Stop
        // unsubscribes the same derived strings, so both methods must build them the same way.
        this.MqttClient.Subscribe(Topics.DataPointAllRequest, QoSLevel.AtMostOnce);
        this.MqttClient.Subscribe(Topic.AddRetryAndSingleLevel(Topics.ScheduleDataAdd), QoSLevel.AtMostOnce);
        this.MqttClient.Subscribe(Topic.AddRetryAndSingleLevel(Topics.ScheduleDataUpdate), QoSLevel.AtMostOnce);
        this.MqttClient.Subscribe(Topic.AddRetryAndSingleLevel(Topics.ScheduleDataRemove), QoSLevel.AtMostOnce);
        // The async lambda is not awaited by the observable, so OnMessageAsync has to catch and
        // log its own exceptions.
        this.MqttClient.OnMessage.Where(requestMessage => requestMessage.Topic.StartsWith(Topics.Data)).Subscribe(async requestMessage => await this.OnMessageAsync(requestMessage));
      }
      else
      {
        _logger.Error($"Unable to start DataController. The mqqtclient is null");
      }
    }

    /// <summary>
    /// <see cref="Controller.Stop"/>
    /// </summary>
    public override void Stop()
    {
      if (this.MqttClient != null)
      {
        _logger.Info($"Stop DataPointController");
        this.MqttClient.Unsubscribe(Topics.DataPointAllRequest);
        this.MqttClient.Unsubscribe(Topic.AddRetryAndSingleLevel(Topics.ScheduleDataAdd));
        this.MqttClient.Unsubscribe(Topic.AddRetryAndSingleLevel(Topics.ScheduleDataUpdate));
        this.MqttClient.Unsubscribe(Topic.AddRetryAndSingleLevel(Topics.ScheduleDataRemove));
      }
    }

    /// <summary>
    /// On message request handler
    /// </summary>
    private async Task OnMessageAsync(PublishEventArgs requestMessage)
    {
      ResponseMessageMQTT resultMessage = null;
      try
      {
        // Add and update share one path; a topic matching neither prefix leaves resultMessage
        // null, so no reply is published.
        if (requestMessage.Topic.StartsWith(Topics.DataAdd) || requestMessage.Topic.StartsWith(Topics.DataUpdate))
        {
          resultMessage = await this.AddUpdateData(requestMessage);
        }
        else if (requestMessage.Topic.StartsWith(Topics.DataDelete))
        {
          resultMessage = await this.RemoveData(requestMessage);
        }

        // Send the result
        if (resultMessage != null)
        {
          this.MqttClient.Publish<ResponseMessageMQTT>(Topic.InsertReply(requestMessage.Topic), resultMessage);
        }
      }
      catch (Exception ex)
      {
        // A failure anywhere, including a payload that cannot be read, is logged and no reply is
        // sent.
        _logger.Error($"Unable to handle the message::Topic={requestMessage.Topic}::Messsage={requestMessage.Message}", ex);
      }
    }

    #region Add / Update
    /// <summary>
    /// Add / Update Data
    /// </summary>
    private async Task<ResponseMessageMQTT> AddUpdateData(PublishEventArgs requestMessage)
    {
      Stopwatch watch = Stopwatch.StartNew();
      _logger.Info($"AddUpdateData::Request={requestMessage.Message}");
      var request = requestMessage.MessageAs<RequestMessageMQTT>();
      var result = new ResponseMessageMQTT(this.MqttClient.ClientId, request.Key);
      // A payload that is not a DataPointConfiguration leaves dataPoint null and produces an
      // EPARAM response instead.
      var dataPoint = request.Payload as DataPointConfiguration;

      if (dataPoint != null)
      {
        // check if exists
        DataLoggerRepository.Instance.Variables.TryGetValue(dataPoint.DataPointId, out var variable);

        // An unknown id is a new data point for AddData; an existing Variable goes to UpdateData
        // so it can be compared against and updated.
        result.Result = variable == null ? await this.AddData(dataPoint) : await this.UpdateData(dataPoint, variable);

        _logger.Debug($"AddUpdateData::DataPointId={dataPoint.DataPointId}::Name={dataPoint.DataPointName}::Success={result.Result}");
      }
      else
      {
        result.Result = new ResponseDto("EPARAM");
        _logger.Warn($"AddUpdateData::Unable to get the payload::Payload={request.Payload}");
      }

      // Success only selects the log level; the response is returned either way.
      if (result.Result.Success)
      {
        _logger.Info($"AddUpdateData done::Result={result}::Elapsed={watch.ElapsedMilliseconds}");
      }
      else
      {
        _logger.Error($"AddUpdateData done::Result={result}::Elapsed={watch.ElapsedMilliseconds}");
      }

      return result;
    }
    #endregion

    #region Remove
    /// <summary>
    /// Remove Data
    /// </summary>
    private async Task<ResponseMessageMQTT> RemoveData(PublishEventArgs requestMessage)
    {
      Stopwatch watch = Stopwatch.StartNew();
      _logger.Info($"RemoveData::Request={requestMessage.Message}");
      var request = requestMessage.MessageAs<RequestMessageMQTT>();
      var result = new ResponseMessageMQTT(this.MqttClient.ClientId, request.Key);
      // The payload may arrive already typed, or as an object whose string form is JSON, which is
      // then parsed into a DataPointIdentifier.
      var payload = request.Payload as DataPointIdentifier ?? ((object)request.Payload).ToString().FromJson<DataPointIdentifier>();

      // Remove from variables
      if (DataLoggerRepository.Instance.Variables.TryGetValue(payload.DataPointId, out var dataPoint))
      {
        // Remove from RAS        
        var requestPayload = ConvertToPayloadScheduleDataPoint(dataPoint);
        // No timestamp dictionary is passed, so LastTimestamp is null in the delete request; the
        // RAS result becomes the response.
        var success = await this._rasClient.DeleteDataPoint(requestPayload);

        _logger.Debug($"RAS delete datapoint::DataPointId={dataPoint.Id}::Name={dataPoint.Name}::Success={success}");

        result.Result = new ResponseDto(success);

        // The variable is removed and the repository saved whether or not RAS reported success.
        DataLoggerRepository.Instance.Variables.TryRemove(payload.DataPointId, out dataPoint);
        DataLoggerRepository.Instance.Save();
      }

      // Remove last timestamp
      TimestampRepository.Instance.Remove(payload.DataPointId);

      // For an unknown id RAS is never called and result.Result keeps whatever the response
      // constructor set, though the timestamp is still removed.
      _logger.Info($"RemoveData done::Result={result}::Elapsed={watch.Elapsed}");
      return result;
    }
    #endregion

    #region Helpers
    /// <summary>
    /// Add data
    /// </summary>
    private async Task<ResponseDto> AddData(DataPointConfiguration dataPoint)
    {
      var mapper = new DataMapper();
      // success stays true when there is no DataLogger recipient, in which case nothing is stored
      // and the request still reports success.
      var success = true;

      // Validate exists DataLogger recipiant
      if (dataPoint.Recipiants.Any(item => item.Recipiant == RecipiantsFlags.DataLogger))
      {
        this.CorrectDataPointProperties(dataPoint);

        // Convert to variable
        var variable = mapper.Map(dataPoint);

        // Disabled variables are stored in the repository but never registered with RAS.
        if (!variable.Disabled)
        {
          // Add on RAS
          var lastSamplesTimestamp = TimestampRepository.Instance.ReadAll();
          // Passing the stored last sample timestamps fills LastTimestamp when this id has an
          // entry.
          var requestPayload = ConvertToPayloadScheduleDataPoint(variable, lastSamplesTimestamp);
          success = await this._rasClient.AddDataPoint(requestPayload);
        }
        else
        {
          _logger.Warn($"AddData::Add disabled variable::ID={variable.Id}::Name={variable.Name}::IdDevice={variable.ValueProvider.IdDevice}");
        }

        // TryAdd fails when the id is already present; that is only logged, and the response still
        // reflects the RAS call.
        if (!DataLoggerRepository.Instance.Variables.TryAdd(variable.Id, variable))
        {
          _logger.Error($"AddData::Unable to add variable to the repository::ID={variable.Id}::Name={variable.Name}::IdDevice={variable.ValueProvider.IdDevice}");
        }

        DataLoggerRepository.Instance.Save();
      }

      return new ResponseDto(success);
    }

    /// <summary>
    /// Update data
    /// </summary>
    private async Task<ResponseDto> UpdateData(DataPointConfiguration dataPoint, Variable variable)
    {
      var mapper = new DataMapper();
      // Normalising before mapping also sets Disconnected when no DataLogger recipient exists,
      // which sends the point down the delete branch.
      this.CorrectDataPointProperties(dataPoint);

      // Convert to variable
      var newVariable = mapper.Map(dataPoint);
      var success = true;

      var lastSamplesTimestamp = TimestampRepository.Instance.ReadAll();

      // Disconnected points are deleted from RAS and the repository, a change in Disabled sends
      // the new variable to RAS as an add, and otherwise RAS is updated only if the scheduling
      // payload changed.
      if (dataPoint.Disconnected)
      {
        var requestPayload = ConvertToPayloadScheduleDataPointId(dataPoint);
        success = await this._rasClient.DeleteDataPoint(requestPayload);

        DataLoggerRepository.Instance.Variables.TryRemove(dataPoint.DataPointId, out var removedVariable);
      }
      else if (variable.Disabled != newVariable.Disabled)
      {
        var requestPayload = ConvertToPayloadScheduleDataPoint(newVariable, lastSamplesTimestamp);
        success = await this._rasClient.AddDataPoint(requestPayload);

        // The mapping is applied to the existing Variable held in the repository rather than
        // replacing it with newVariable.
        mapper.Map(dataPoint, variable);
      }
      else
      {
        // Validate the need to reset the datapoint
        var rasDataPointNew = ConvertToPayloadScheduleDataPoint(newVariable);
        // Both payloads are built without timestamps, so a differing LastTimestamp alone cannot
        // trigger an update.
        var rasDataPointCurrent = ConvertToPayloadScheduleDataPoint(variable);

        // Comparing JSON strings acts as a field-by-field equality check; for example, a changed
        // polling period alters Interval and forces UpdateDataPoint.
        if (rasDataPointNew.ToJson() != rasDataPointCurrent.ToJson())
        {
          var requestPayload = ConvertToPayloadScheduleDataPoint(newVariable, lastSamplesTimestamp);
          success = await this._rasClient.UpdateDataPoint(requestPayload);
        }

        mapper.Map(dataPoint, variable);
      }

      // Saved in all three branches, including after a disconnected point was removed.
      DataLoggerRepository.Instance.Save();
      return new ResponseDto(success);
    }

    /// <summary>
    /// Validate and correct data point
    /// </summary>
    private void CorrectDataPointProperties(DataPointConfiguration dataPoint)
    {      
      // A UnitScale of 0 is treated as unset and becomes 1; any other value is kept.
      dataPoint.UnitScale = dataPoint.UnitScale != 0 ? dataPoint.UnitScale : 1;

      // Order recipiants by polling, get the first valid recipiant at DataLoggerRecipiant
      var recipiant = dataPoint.Recipiants.Where(item => item.Recipiant == RecipiantsFlags.DataLogger).OrderBy(item => item.Polling).FirstOrDefault();
      // For example, DataLogger recipients polling at 60 and 300 reduce the list to the one at 60;
      // recipients of other kinds are dropped.
      dataPoint.Recipiants = recipiant.AsList();
      // A point stays disconnected if it already was, and becomes disconnected when no DataLogger
      // recipient exists.
      dataPoint.Disconnected = dataPoint.Disconnected || recipiant == null;
    }

    /// <summary>
    /// Method which convert from <see cref="Variable"/> to <see cref="PayloadScheduleDataPoint"/>
    /// </summary>
    private static PayloadScheduleDataPoint ConvertToPayloadScheduleDataPoint(Variable variable, IReadOnlyDictionary<string, DateTime> lastSamplesTimestamp = null)
    {
      // With no dictionary this is null; with a dictionary lacking the id, SingleOrDefault yields
      // DateTime.MinValue; both end up as a null LastTimestamp.
      DateTime? lastTimestamp = lastSamplesTimestamp?.Where(sample => sample.Key.Equals(variable.Id)).Select(sample => sample.Value).SingleOrDefault();

      // Type strings other than MET, DIG, ALM and LC map to Measure; Index takes the larger of
      // Index and Load; Interval truncates the polling period to whole seconds, so 15 minutes
      // gives 900.
      var payload = new PayloadScheduleDataPoint
      {
        DataPointId = variable.Id,
        DataPointType = variable.Type == VariableType.MET.ToString() ? DataPointType.Index
                        : variable.Type == VariableType.DIG.ToString() ? DataPointType.State
                          : variable.Type == VariableType.ALM.ToString() ? DataPointType.Alarm
                            : variable.Type == VariableType.LC.ToString() ? DataPointType.LoadCurve
                              : DataPointType.Measure,
        DataPointName = variable.ValueProvider.Service,
        DeviceId = variable.ValueProvider.IdDevice,        
        Index = Math.Max(variable.ValueProvider.Index, variable.ValueProvider.Load),
        Interval = (int)variable.ValueProvider.PoolingHistoricalTime.TotalSeconds,
        LastTimestamp = lastTimestamp == null || lastTimestamp == DateTime.MinValue ? (long?)null : lastTimestamp.Value.ToUnixTimestamp(),
        Scale = variable.ValueProvider.UnitMultiplier,
        CustomDataPoint = variable.ValueProvider is MeasuringPointRasModbusGeneric
      };

      return payload;
    }

    /// <summary>
    /// Method which convert from <see cref="DataPointConfiguration"/> to <see cref="PayloadScheduleDataPointId"/>
    /// </summary>
    private static PayloadScheduleDataPointId ConvertToPayloadScheduleDataPointId(DataPointConfiguration dataPoint)
    {
      // Only the id and device are carried, which is all the delete in UpdateData sends.
      var payload = new PayloadScheduleDataPointId
      {
        DataPointId = dataPoint.DataPointId,
        DeviceId = dataPoint.DeviceId
      };

      return payload;
    }
    #endregion
  }
}
