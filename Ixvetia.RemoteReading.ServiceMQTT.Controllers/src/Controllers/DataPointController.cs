/*
 * Answers data point and measuring-point configuration requests from the bus. The base controller
 * routes each request to one of these handlers by its topic prefix. The handler builds a device
 * service request with MessageFactory, calls the service through a client opened for that one
 * call, and turns the result into a response. The base controller then copies the request key onto
 * the response and publishes it on the reply topic.
 */
using Ixvetia.Framework.MQTT;
using Ixvetia.RemoteReading.Client;
using Rennetix.Services.Setup;
using System;
using System.Collections.Generic;

namespace Ixvetia.RemoteReading.ServiceMQTT.Controllers
{
    /// <summary>
    /// Reads, writes and checks a device's data points, and reads or writes its measuring points
    /// configuration, through the API's device service.
    /// </summary>
    internal class DataPointController : Controller
    {
        public DataPointController(IMQTTClient mqttClient) : base(mqttClient)
        {
        }

        protected override IDictionary<string, Func<RequestMessageMQTT, ResponseMessageMQTT>> Handlers
        {
            get
            {
                // A new dictionary is built on every read, and the base class reads it at start,
                // at stop and for each message, so the topic set must stay the same between reads
                // for Stop to unsubscribe what Start subscribed.
                return new Dictionary<string, Func<RequestMessageMQTT, ResponseMessageMQTT>>
                {
                    { Topics.DataRead, Read },
                    { Topics.DataWrite, Write },
                    { Topics.DataCheck, Check },
                    { Topics.ConfigurationRead, ReadConfiguration },
                    { Topics.ConfigurationWrite, WriteConfiguration },
                };
            }
        }

        private ResponseMessageMQTT Read(RequestMessageMQTT request)
        {
            using (var client = new DeviceServiceClient())
            {
                return MessageFactory.CreateMessageReadDataResponse(client.Contract.ReadServices(MessageFactory.CreateReadServicesRequest(request)), request);
            }
        }

        private ResponseMessageMQTT Write(RequestMessageMQTT request)
        {
            using (var client = new DeviceServiceClient())
            {
                return MessageFactory.CreateMessageWriteDataResponse(client.Contract.WriteService(MessageFactory.CreateWriteServicesRequest(request)), request);
            }
        }

        private ResponseMessageMQTT Check(RequestMessageMQTT request)
        {
            using (var client = new DeviceServiceClient())
            {
                return MessageFactory.CreateMessageCheckServicesDataResponse(client.Contract.CheckServices(MessageFactory.CreateCheckServicesRequest(request)));
            }
        }

        private ResponseMessageMQTT ReadConfiguration(RequestMessageMQTT request)
        {
            using (var client = new DeviceServiceClient())
            {
                // The service read is named after the ICfgMeasuringPoints interface and forced;
                // the reply reports ECOM unless the first value is a measuring-points
                // configuration with no -4 result.
                return MessageFactory.CreateReadConfigurationResponse(client.Contract.ReadServices(MessageFactory.CreateReadConfigurationRequest(request, typeof(ICfgMeasuringPoints))));
            }
        }

        /// <summary>
        /// A request holding no current-transformer point to write is refused without calling the
        /// device.
        /// </summary>
        private ResponseMessageMQTT WriteConfiguration(RequestMessageMQTT request)
        {
            var writeRequest = MessageFactory.CreateWriteConfigurationRequest(request, typeof(ICfgMeasuringPoints));
            // Null means the payload was not a measuring-point configuration or held no
            // CT_7_125MA, CT_25MA or CT_250MA point; the reply then reports failure and still gets
            // the request key from the base class.
            if (writeRequest == null)
            {
                return new ResponseMessageMQTT(MessageFactory.ClientId) { Result = new ResponseDto(false) };
            }
            using (var client = new DeviceServiceClient())
            {
                return MessageFactory.CreateWriteConfigurationResponse(client.Contract.WriteService(writeRequest));
            }
        }
    }
}
