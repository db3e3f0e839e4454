/*
 * Converts between MQTT messages and the request and result DTOs of the Rennetix services. Each
 * Create…Request method reads an incoming RequestMessageMQTT, casts its Payload to the shape the
 * operation needs, and builds a service request. Each of those requests carries a ClientDto made
 * from the message Sender, the shared SessionId and ClientAddress. The matching Create…Response
 * method turns the service result into a ResponseMessageMQTT, with ClientId as Sender and a
 * ResponseDto that either carries a code string or copies only the Success flag. The three static
 * strings are read each time a message is built, so they need their values before any factory
 * method runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Rennetix.Services;
using Ixvetia.Framework.Extension;
using Ixvetia.Framework.MQTT;
using Ixvetia.RemoteReading.Dto;
using Ixvetia.RemoteReading.Message;
using Ixvetia.RemoteReading.MQTT.Message;
using Ixvetia.RemoteReading.ServiceMQTT.Model;
using Rennetix.Protocol;
using Ixvetia.RemoteReading.ServiceMQTT.Mapping;
using Rennetix.Services.Service.Cfg;

namespace Ixvetia.RemoteReading.ServiceMQTT.Controllers
{
    internal static class MessageFactory
    {
        #region Properties

        /// <summary>
        /// Used only as the Sender of every ResponseMessageMQTT built here. Requests take their
        /// client id from the incoming message's Sender instead.
        /// </summary>
        internal static string ClientId;
        /// <summary>
        /// Copied into every ClientDto built in this class, including the ones in the add-device
        /// and update-device requests.
        /// </summary>
        internal static string ClientAddress;

        /// <summary>
        /// The session the API gave this client; every request built here goes with it.
        /// </summary>
        internal static string SessionId;

        #endregion Properties

        #region Configuration Methods

        /// <summary>
        /// Creates the read configuration request.
        /// </summary>
        /// <param name="requestMessage">The request message.</param>
        /// <param name="serviceType">Type of the service.</param>
        /// <returns></returns>
        internal static RequestReadServices CreateReadConfigurationRequest(RequestMessageMQTT requestMessage, Type serviceType)
        {
            // Asks for exactly one service, named after serviceType, with Force set to true. The
            // direct cast to Payload throws InvalidCastException when the payload has another
            // type.
            return new RequestReadServices
            {
                Client = new ClientDto(requestMessage.Sender, SessionId)
                {
                    ClientAddress = ClientAddress
                },
                DeviceID = ((Payload)requestMessage.Payload).DeviceId,
                ServicesName = new string[] { serviceType.Name },
                Force = true
            };
        }

        /// <summary>
        /// Creates the read configuration response.
        /// </summary>
        /// <param name="rasResultMessage">The ras result message.</param>
        /// <returns></returns>
        internal static ResponseMessageMQTT CreateReadConfigurationResponse(ResultReadServices rasResultMessage)
        {
            // The response starts with the ECOM code, and only the matching success branch below
            // replaces it. Any path not handled keeps ECOM.
            var responseMessage = new ResponseMessageMQTT();
            responseMessage.Result = new ResponseDto("ECOM");
            responseMessage.Sender = ClientId;
            responseMessage.Payload = new PayloadMeasuringPointConfiguration(rasResultMessage.DeviceID);

            // Trace of the outcomes: a failed result gives ECOM; no first value gives ECOM;
            // ErrorCode 0 with a CCfgMeasuringPoints whose Results have no -4 copies the points
            // and clears the code; ErrorCode -4 keeps ECOM; any other non-zero code, for example
            // 3, gives ENOTIMPL.
            if (rasResultMessage.Result.Success)
            {
                // Only the first returned value is examined. This matches the single service name
                // the read request asks for.
                var valueDto = rasResultMessage.ServicesValue.FirstOrDefault();
                if (valueDto != null)
                {
                    if (valueDto.ErrorCode == 0)
                    {
                        // One Results entry equal to -4 rejects the whole configuration. In that
                        // case no points are copied and ECOM stays. A value of another type also
                        // keeps ECOM.
                        if (valueDto.Value is CCfgMeasuringPoints value
                            && !value.Results.Any(item => item.Value == -4))
                        {
                            ((PayloadMeasuringPointConfiguration)responseMessage.Payload).MeasuringPoints = value.Points;
                            // A ResponseDto built without a code replaces ECOM, but only after the
                            // points have been set on the payload.
                            responseMessage.Result = new ResponseDto();
                        }
                    }
                    else if (valueDto.ErrorCode != -4)
                    {
                        // This branch runs only for a non-zero ErrorCode, so ErrorCode -4 falls
                        // through with ECOM still set.
                        responseMessage.Result = new ResponseDto("ENOTIMPL");
                    }
                }
            }

            return responseMessage;
        }

        /// <summary>
        /// Creates the write configuration request.
        /// </summary>
        /// <param name="requestMessage">The request message.</param>
        /// <param name="type">The type.</param>
        /// <returns></returns>
        internal static RequestWriteService CreateWriteConfigurationRequest(RequestMessageMQTT requestMessage, Type type)
        {
            // The written service is always named after the ICfgMeasuringPoints interface,
            // whatever the incoming message contains.
            var configurationService = new CCfgMeasuringPoints
            {
                ServiceName = typeof(Rennetix.Services.Setup.ICfgMeasuringPoints).Name,
            };

            var configurationMessageRequest = new RequestWriteService
            {
                Client = new ClientDto(requestMessage.Sender, SessionId)
                {
                    ClientAddress = ClientAddress
                },
                DeviceID = ((Payload)requestMessage.Payload).DeviceId
            };

            // Only a PayloadMeasuringPointConfiguration contributes points. Any other payload type
            // is logged, and the request gets no service value.
            if (requestMessage.Payload is PayloadMeasuringPointConfiguration payload)
            {
                // Keeps only points whose Type string equals the ToString of one of the three CT
                // enum members. Other points are dropped silently. Example: three incoming points,
                // one of them not a CT type, leave two points to write.
                configurationService.Points = payload
                    .MeasuringPoints
                    .Where(item => item.Type == MeasuringPointType.CT_7_125MA.ToString() || item.Type == MeasuringPointType.CT_25MA.ToString() || item.Type == MeasuringPointType.CT_250MA.ToString())
                    .ToList();

                configurationMessageRequest.ServicesValue.Add(configurationService);
            }
            else
            {
                _logger.InfoFormat("CreateWriteConfigurationRequest::The payload is not valid::Payload={0}", requestMessage.Payload);
            }

            // Returns null instead of the request when IsNullOrEmpty holds for the filtered
            // Points. This happens when no CT points remain or the payload had the wrong type, so
            // callers must treat null as nothing to write.
            return configurationService.Points.IsNullOrEmpty() ? null : configurationMessageRequest;
        }

        /// <summary>
        /// Creates the write configuration response.
        /// </summary>
        /// <param name="writeResult">The write result.</param>
        /// <returns></returns>
        internal static ResponseMessageMQTT CreateWriteConfigurationResponse(ResultWriteService writeResult)
        {
            // Unlike the read response there is no ECOM default here. The result comes only from
            // CreateResult, which copies Success.
            var responseMessage = new ResponseMessageMQTT();
            var payload = new PayloadMeasuringPointConfiguration(writeResult.DeviceID);
            responseMessage.Payload = payload;

            if (writeResult.Result.Success)
            {
                // Only the first returned value is inspected. Its points are echoed back only when
                // the write succeeded and the value is a CCfgMeasuringPoints.
                if (writeResult.ServicesValue.FirstOrDefault().Value is CCfgMeasuringPoints value)
                {
                    payload.MeasuringPoints = value.Points;
                }
            }

            responseMessage.Sender = ClientId;
            // The Success flag is copied whether or not points were found in the result.
            responseMessage.Result = CreateResult(writeResult.Result);

            return responseMessage;
        }

        #endregion Configuration Methods

        #region DataPoint Methods

        /// <summary>
        /// Creates the read data request.
        /// </summary>
        /// <param name="requestMessage">The request message.</param>
        /// <returns></returns>
        internal static RequestReadServices CreateReadServicesRequest(RequestMessageMQTT requestMessage)
        {
            // When the payload is not a PayloadDataPointsIdentifier, ServicesName and
            // ServicesParameters keep whatever RequestReadServices gives them by default.
            var request = new RequestReadServices
            {
                Client = new ClientDto(requestMessage.Sender, SessionId)
                {
                    ClientAddress = ClientAddress
                },
                DeviceID = ((Payload)requestMessage.Payload).DeviceId
            };

            if (requestMessage.Payload is PayloadDataPointsIdentifier payload)
            {
                request.ServicesName = payload.DataPoints;
                // The incoming Index is zero-based and the load number is one-based: Index 0 gives
                // LoadNumber 1. Without an Index no load-number parameters are sent.
                if (payload.Index.HasValue)
                {
                    var param = new CLoadNumberParam { LoadNumber = payload.Index.Value + 1 };
                    // Every data point maps to the same CLoadNumberParam instance. Example:
                    // DataPoints A and B with Index 2 both get LoadNumber 3. A name repeated in
                    // DataPoints makes ToDictionary throw ArgumentException.
                    request.ServicesParameters = payload.DataPoints.ToDictionary(item => item, item => (object)param);
                }
            }

            return request;
        }

        /// <summary>
        /// Creates the message read data response.
        /// </summary>
        /// <param name="readDataResult">The read data result.</param>
        /// <param name="requestMessage">The request message.</param>
        /// <returns></returns>
        internal static ResponseMessageMQTT CreateMessageReadDataResponse(ResultReadServices readDataResult, RequestMessageMQTT requestMessage)
        {
            var request = requestMessage.Payload as PayloadDataPointsIdentifier;
            var responseMessage = new ResponseMessageMQTT();
            // ECOM is the answer unless the read reports success. The payload is created first, so
            // even a failure response carries the DeviceID.
            responseMessage.Result = new ResponseDto("ECOM");
            var payload = new PayloadDataPointsValue(readDataResult.DeviceID);
            responseMessage.Payload = payload;
            responseMessage.Sender = ClientId;

            if (readDataResult.Result.Success)
            {
                // Each returned value goes through the ValueToDataPointConverter singleton, and
                // the order of ServicesValue is kept. On failure DataPoints keeps the value given
                // by the payload constructor.
                payload.DataPoints = readDataResult.ServicesValue.Select(item => ValueToDataPointConverter.Instance.Convert(item)).ToList<BaseDataPointValue>();

                responseMessage.Result = new ResponseDto();
            }

            return responseMessage;
        }

        /// <summary>
        /// Creates the check services response.
        /// </summary>
        /// <param name="rasResultMessage">The RAS result message.</param>
        /// <returns></returns>
        internal static ResponseMessageMQTT CreateMessageCheckServicesDataResponse(ResultCheckServices rasResultMessage)
        {
            var responseMessage = new ResponseMessageMQTT();
            // The answer lists the Type of each service the check returned. DataPoints is only
            // assigned when the check succeeded.
            var payload = new PayloadDataPointsIdentifier(rasResultMessage.DeviceID);

            if (rasResultMessage.Result.Success)
            {
                payload.DataPoints = rasResultMessage.Services.Select(item => item.Type).ToList();
            }

            responseMessage.Sender = ClientId;
            responseMessage.Payload = payload;
            // Only Success is carried over. The payload is attached in both the success and
            // failure cases.
            responseMessage.Result = CreateResult(rasResultMessage.Result);

            return responseMessage;
        }

        #endregion DataPoint Methods

        #region Write Methods

        /// <summary>
        /// Creates the write data request.
        /// </summary>
        /// <param name="requestMessage">The request message.</param>
        /// <returns></returns>
        internal static RequestWriteService CreateWriteServicesRequest(RequestMessageMQTT requestMessage)
        {
            var request = new RequestWriteService
            {
                Client = new ClientDto(requestMessage.Sender, SessionId)
                {
                    ClientAddress = ClientAddress
                },
                DeviceID = ((Payload)requestMessage.Payload).DeviceId
            };

            // The lines below dereference this without a null check, so the payload must be a
            // PayloadDataPointsValue.
            var payload = requestMessage.Payload as PayloadDataPointsValue;

            // Only DataPointValue entries are written, and other BaseDataPointValue subtypes are
            // skipped. AddRange enumerates the query, so CreateWriteValue runs once per entry.
            var writeValues = payload.DataPoints.OfType<DataPointValue>().Select(item => CreateWriteValue(item));

            request.ServicesValue.AddRange(writeValues);

            // Load-number parameters are built only for entries that have an Index, keyed by Id
            // and using the same zero-based to one-based shift as the read: Id X with Index 0
            // gives LoadNumber 1. Two indexed entries with the same Id make ToDictionary throw.
            request.ServicesParameters = payload.DataPoints.OfType<DataPointValue>().Where(item => item.Index.HasValue)
                .ToDictionary
                (
                    item => item.Id,
                    item => (object)new CLoadNumberParam(item.Index.Value + 1)
                );

            return request;
        }

        /// <summary>
        /// Creates the write data response.
        /// </summary>
        /// <param name="writeDataResult">The write data result.</param>
        /// <param name="requestMessage">The request message.</param>
        /// <returns></returns>
        internal static ResponseMessageMQTT CreateMessageWriteDataResponse(ResultWriteService writeDataResult, RequestMessageMQTT requestMessage)
        {
            var responseMessage = new ResponseMessageMQTT();
            // Stays ECOM when the result is null, its Result is null, or Success is false. The
            // null-conditional operators turn those cases into ECOM rather than an exception. No
            // payload is attached.
            responseMessage.Result = new ResponseDto("ECOM");
            responseMessage.Sender = ClientId;

            if (writeDataResult?.Result?.Success == true)
            {
                responseMessage.Result = new ResponseDto();
            }

            return responseMessage;
        }

        /// <summary>
        /// Creates the write value.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns></returns>
        private static CValue CreateWriteValue(DataPointValue item)
        {
            // An Id equal to the IResetServices name builds a CResetServices. Its Value must be a
            // JSON string array, and each name becomes its own CResetService holding that one
            // reset parameter. Example: Value ["A","B"] gives two reset services. Any other Id
            // passes the raw Value on as a CValueAG of type AG.
            CValue value = item.Id != _resetServiceName
                ? (CValue)new CValueAG(item.Id, item.Value, ServiceValueType.AG)
                : new CResetServices
                {
                    ServiceName = _resetServiceName,
                    SelectedValues = item.Value.FromJson<string[]>().Select(serviceName =>
                    {
                        IResetService resetService = new Rennetix.Services.CResetService();
                        resetService.ResetParameters.Add(serviceName);
                        return resetService;
                    }).ToList()
                };
            return value;
        }

        #endregion Write Methods

        /// <summary>
        /// Creates the message add modbus service request.
        /// </summary>
        /// <param name="requestMessage">The request message.</param>
        /// <returns></returns>
        internal static RequestAddService CreateAddModbusServiceRequest(RequestMessageMQTT requestMessage)
        {
            // DeviceID is always taken through the Payload cast. Service is filled only when the
            // payload is a ModbusDataConfiguration, and otherwise stays at its default.
            var request = new RequestAddService();
            var payload = requestMessage.Payload as ModbusDataConfiguration;

            request.Client = new ClientDto(requestMessage.Sender, SessionId)
            {
                ClientAddress = ClientAddress
            };
            request.DeviceID = ((Payload)requestMessage.Payload).DeviceId;

            if (payload != null)
            {
                // The payload fields map one to one onto the Modbus DTO, with the payload's
                // DeviceId used as DeviceName.
                request.Service = new ServiceConfigurationModbusDto
                {
                    DeviceName = payload.DeviceId,
                    ServiceName = payload.DataPointName,
                    ServiceIndex = payload.DataPointIndex,
                    FrameName = payload.FrameName,
                    StartAddress = payload.DataStartAddress,
                    Length = payload.DataLength,
                    DataType = payload.DataType,
                    DataEncoding = payload.DataEncoding,
                    FunctionCode = payload.FuntionCode,
                    Unit = payload.Unit,
                    UnitScale = payload.UnitScale
                };
            }

            return request;
        }

        /// <summary>
        /// Creates the message add modbus service response.
        /// </summary>
        /// <param name="addServiceResult">The add service result.</param>
        /// <param name="requestMessage">The request message.</param>
        /// <returns></returns>
        internal static ResponseMessageMQTT CreateAddModbusServiceResponse(ResultAddService addServiceResult, RequestMessageMQTT requestMessage)
        {
            var addServiceResponse = new ResponseMessageMQTT();
            addServiceResponse.Sender = ClientId;
            // The reply has no payload. Only the Success flag of the add result is returned.
            addServiceResponse.Result = CreateResult(addServiceResult.Result);

            return addServiceResponse;
        }

        /// <summary>
        /// Creates the message remove modbus service request.
        /// </summary>
        /// <param name="requestMessage">The request message.</param>
        /// <returns></returns>
        internal static RequestRemoveService CreateRemoveModbusServiceRequest(RequestMessageMQTT requestMessage)
        {
            var request = new RequestRemoveService();
            var payload = requestMessage.Payload as ModbusDataConfigurationIdentifier;

            request.Client = new ClientDto(requestMessage.Sender, SessionId)
            {
                ClientAddress = ClientAddress
            };

            // Unlike the add request, DeviceID is set only from a matching
            // ModbusDataConfigurationIdentifier. Any other payload leaves DeviceID, ServiceName
            // and ServiceIndex unset.
            if (payload != null)
            {
                request.DeviceID = payload.DeviceId;
                request.ServiceName = payload.DataPointName;
                request.ServiceIndex = payload.DataPointIndex;
            }

            return request;
        }

        /// <summary>
        /// Creates the message remove modbus service response.
        /// </summary>
        /// <param name="removeServiceResult">The remove service result.</param>
        /// <param name="requestMessage">The request message.</param>
        /// <returns></returns>
        internal static ResponseMessageMQTT CreateMessageRemoveModbusServiceResponse(ResultRemoveService removeServiceResult, RequestMessageMQTT requestMessage)
        {
            var removeServiceResponse = new ResponseMessageMQTT();
            removeServiceResponse.Sender = ClientId;
            // Like the add reply, only Success is returned and no payload is attached.
            removeServiceResponse.Result = CreateResult(removeServiceResult.Result);

            return removeServiceResponse;
        }

        /// <summary>
        /// Creates the check services request.
        /// </summary>
        /// <param name="requestMessage">The request message.</param>
        /// <returns></returns>
        internal static RequestCheckServices CreateCheckServicesRequest(RequestMessageMQTT requestMessage)
        {
            var request = new RequestCheckServices();
            var payload = requestMessage.Payload as PayloadDataPointsIdentifier;

            request.Client = new ClientDto(requestMessage.Sender, SessionId)
            {
                ClientAddress = ClientAddress
            };
            // Both lines dereference the `as` result, so the payload must be a
            // PayloadDataPointsIdentifier.
            request.DeviceID = payload.DeviceId;
            request.Services = payload.DataPoints;

            return request;
        }

        /// <summary>
        /// Creates the add task request.
        /// </summary>
        /// <param name="clientDto">The client dto.</param>
        /// <param name="deviceDto">The device dto.</param>
        /// <param name="pollingTime">The polling time.</param>
        /// <param name="dataPointId">The data point.</param>
        /// <returns></returns>
        internal static RequestAddTask CreateAddTaskRequest(ClientDto clientDto, DeviceDto deviceDto, TimeSpan pollingTime, string dataPointId)
        {
            // This overload takes the caller's ClientDto as it is, instead of building one from
            // SessionId and ClientAddress. The task's action is derived from the device ID and the
            // data point id.
            var request = new RequestAddTask(clientDto);
            // The trigger is cyclic with the given pollingTime, so the task repeats at that
            // interval.
            request.Task.Trigger = new TriggerCyclicDto(pollingTime);
            request.Task.Action = ActionCodeFactory.CreateActionCode(deviceDto.ID, dataPointId);

            return request;
        }

        /// <summary>
        /// Creates the add task request.
        /// </summary>
        /// <param name="requestMessage">The request message.</param>
        /// <returns></returns>
        internal static RequestAddTask CreateAddTaskRequest(RequestMessageMQTT requestMessage)
        {
            var request = new RequestAddTask();
            var payload = requestMessage.Payload as PayloadScheduleDataPoint;

            request.Client = new ClientDto(requestMessage.Sender, SessionId)
            {
                ClientAddress = ClientAddress
            };
            // Interval is in seconds (the data logger sends its polling time's TotalSeconds); a
            // payload of another type throws here.
            request.Task.Trigger = new TriggerCyclicDto(TimeSpan.FromSeconds(payload.Interval));
            // The action is built from the whole schedule payload, not from separate device and
            // data point arguments.
            request.Task.Action = ActionCodeFactory.CreateActionCode(payload);

            return request;
        }


        /// <summary>
        /// Creates the add task response.
        /// </summary>
        /// <param name="addTaskResult">The add task result.</param>
        /// <param name="requestMessage">The request message.</param>
        /// <returns></returns>
        internal static ResponseMessageMQTT CreateAddTaskResponse(ResultAddTask addTaskResult, RequestMessageMQTT requestMessage)
        {
            var addTaskServiceResponse = new ResponseMessageMQTT();
            addTaskServiceResponse.Sender = ClientId;
            // Only the Success flag of the add-task result reaches the reply.
            addTaskServiceResponse.Result = CreateResult(addTaskResult.Result);

            return addTaskServiceResponse;
        }

        /// <summary>
        /// Creates the delete task request.
        /// </summary>
        /// <param name="requestMessage">The request message.</param>
        /// <returns></returns>
        internal static RequestDeleteTask CreateDeleteTaskRequest(RequestMessageMQTT requestMessage)
        {
            var request = new RequestDeleteTask();
            var payload = requestMessage.Payload as PayloadScheduleDataPointId;

            request.Client = new ClientDto(requestMessage.Sender, SessionId)
            {
                ClientAddress = ClientAddress
            };
            // No Trigger is set, so the delete request identifies the task only through the action
            // code built from the payload.
            request.Task.Action = ActionCodeFactory.CreateActionCode(payload);

            return request;
        }

        /// <summary>
        /// Creates the delete task response.
        /// </summary>
        /// <param name="deleteTaskResult">The delete task result.</param>
        /// <param name="requestMessage">The request message.</param>
        /// <returns></returns>
        internal static ResponseMessageMQTT CreateDeleteTaskResponse(ResultDeleteTask deleteTaskResult, RequestMessageMQTT requestMessage)
        {
            var deletetTaskServiceResponse = new ResponseMessageMQTT();
            deletetTaskServiceResponse.Sender = ClientId;
            // Only the Success flag of the delete-task result reaches the reply.
            deletetTaskServiceResponse.Result = CreateResult(deleteTaskResult.Result);

            return deletetTaskServiceResponse;
        }

        /// <summary>
        /// Creates the result.
        /// </summary>
        /// <param name="resultDto">The result dto.</param>
        /// <returns></returns>
        private static ResponseDto CreateResult(ResultDto resultDto)
        {
            // Only Success is copied. Any other field of resultDto is not passed on to the MQTT
            // response.
            var result = new ResponseDto();
            result.Success = resultDto.Success;

            return result;
        }

        /// <summary>
        /// Creates the add device request.
        /// </summary>
        /// <param name="requestMessage">The request message.</param>
        /// <returns></returns>
        internal static RequestAddDevice CreateAddDeviceRequest(RequestMessageMQTT requestMessage)
        {
            // The payload itself is the request. It is cast directly, changed in place and
            // returned, so the incoming message's object is modified.
            var request = (RequestAddDevice)requestMessage.Payload;
            request.Client = new ClientDto(requestMessage.Sender, SessionId) { ClientAddress = ClientAddress };
            // Device.Type may arrive as a numeric id. Example: "12" parses to 12, and the Type of
            // the Device.List entry with Id 12 replaces it. A non-numeric Type is left unchanged.
            // A number with no entry is logged, and Type stays the numeric string.
            if (int.TryParse(request.Device.Type, out int deviceID))
            {
                var device = Device.List.FirstOrDefault(item => item.Id == deviceID);
                if (device != null)
                {
                    request.Device.Type = device.Type;
                }
                else
                {
                    _logger.ErrorFormat("Unable to find the device::DeviceId={0} in the device-mapping.json file", deviceID);
                }
            }

            return request;
        }

        /// <summary>
        /// Creates the update device request.
        /// </summary>
        /// <param name="requestMessage">The request message.</param>
        /// <returns></returns>
        internal static RequestUpdateDevice CreateUpdateDeviceRequest(RequestMessageMQTT requestMessage)
        {
            // Same in-place handling as the add-device request: the payload is cast, given the
            // client, and has a numeric Type mapped through Device.List.
            var request = (RequestUpdateDevice)requestMessage.Payload;
            request.Client = new ClientDto(requestMessage.Sender, SessionId) { ClientAddress = ClientAddress };
            if (int.TryParse(request.Device.Type, out int deviceID))
            {
                var device = Device.List.FirstOrDefault(item => item.Id == deviceID);
                if (device != null)
                {
                    request.Device.Type = device.Type;
                }
                else
                {
                    _logger.ErrorFormat("Unable to find the device::DeviceId={0}", deviceID);
                }
            }

            return request;
        }

        // Fields
        private static log4net.ILog _logger = log4net.LogManager.GetLogger(typeof(MessageFactory));

        /// <summary>
        /// CreateWriteValue compares each DataPointValue Id against this name to choose between a
        /// reset write and a plain value write.
        /// </summary>
        private static string _resetServiceName = typeof(Rennetix.Services.Setup.IResetServices).Name;

    }
}
