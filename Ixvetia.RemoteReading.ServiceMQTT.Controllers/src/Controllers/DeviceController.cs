/*
 * Handles device management requests from the bus: adding and updating a device go through the
 * device management client, while adding and removing a Modbus data point go through the device
 * service client. Each handler opens its client for a single call, builds the API request with
 * MessageFactory and returns a response that the base controller publishes on the reply topic. An
 * exception thrown here is only logged by the base controller, and no reply is sent.
 */
using Ixvetia.Framework.MQTT;
using Ixvetia.RemoteReading.Client;
using System;
using System.Collections.Generic;

namespace Ixvetia.RemoteReading.ServiceMQTT.Controllers
{
    /// <summary>
    /// Adds or updates a device (the payload is the API's request) and adds or removes a
    /// user-defined Modbus data point of a device.
    /// </summary>
    internal class DeviceController : Controller
    {
        public DeviceController(IMQTTClient mqttClient) : base(mqttClient)
        {
        }

        protected override IDictionary<string, Func<RequestMessageMQTT, ResponseMessageMQTT>> Handlers
        {
            get
            {
                return new Dictionary<string, Func<RequestMessageMQTT, ResponseMessageMQTT>>
                {
                    { Topics.DeviceAdd, AddDevice },
                    { Topics.DeviceUpdate, UpdateDevice },
                    { Topics.ModbusDataAdd, AddModbusData },
                    { Topics.ModbusDataRemove, RemoveModbusData },
                };
            }
        }

        private ResponseMessageMQTT AddDevice(RequestMessageMQTT request)
        {
            using (var client = new DeviceManagementClient())
            {
                // A numeric device type in the payload is first replaced by its name from
                // device-mapping.json; the reply carries only the success flag, with the new
                // device id as payload.
                var result = client.Contract.AddDevice(MessageFactory.CreateAddDeviceRequest(request));
                return new ResponseMessageMQTT(MessageFactory.ClientId) { Result = new ResponseDto(result.Result.Success), Payload = result.DeviceID };
            }
        }

        private ResponseMessageMQTT UpdateDevice(RequestMessageMQTT request)
        {
            using (var client = new DeviceManagementClient())
            {
                var result = client.Contract.UpdateDevice(MessageFactory.CreateUpdateDeviceRequest(request));
                return new ResponseMessageMQTT(MessageFactory.ClientId) { Result = new ResponseDto(result.Result.Success) };
            }
        }

        private ResponseMessageMQTT AddModbusData(RequestMessageMQTT request)
        {
            using (var client = new DeviceServiceClient())
            {
                return MessageFactory.CreateAddModbusServiceResponse(client.Contract.AddService(MessageFactory.CreateAddModbusServiceRequest(request)), request);
            }
        }

        private ResponseMessageMQTT RemoveModbusData(RequestMessageMQTT request)
        {
            using (var client = new DeviceServiceClient())
            {
                // The remove request gets its device, data point name and index only from a Modbus
                // data identifier payload, and the reply copies just the success flag.
                return MessageFactory.CreateMessageRemoveModbusServiceResponse(client.Contract.RemoveService(MessageFactory.CreateRemoveModbusServiceRequest(request)), request);
            }
        }
    }
}
