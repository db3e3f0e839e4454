/*
 * Answers the three schedule topics of the MQTT bus. MessageFactory turns each request into a
 * scheduler request, which is sent through a SchedulerClient opened for that request only, and
 * turns the scheduler's answer back into the MQTT response.
 */
using Ixvetia.Framework.MQTT;
using Ixvetia.RemoteReading.Client;
using System;
using System.Collections.Generic;

namespace Ixvetia.RemoteReading.ServiceMQTT.Controllers
{
    /// <summary>
    /// Schedules the reading of a data point for the data logger: adds, replaces or removes the
    /// task through the API's scheduler.
    /// </summary>
    internal class ScheduleController : Controller
    {
        public ScheduleController(IMQTTClient mqttClient) : base(mqttClient)
        {
        }

        protected override IDictionary<string, Func<RequestMessageMQTT, ResponseMessageMQTT>> Handlers
        {
            get
            {
                // A new dictionary is built on each read. The base class reads Handlers when
                // starting and stopping, and twice for every incoming message.
                return new Dictionary<string, Func<RequestMessageMQTT, ResponseMessageMQTT>>
                {
                    { Topics.ScheduleDataAdd, AddTask },
                    { Topics.ScheduleDataUpdate, UpdateTask },
                    { Topics.ScheduleDataRemove, DeleteTask },
                };
            }
        }

        private ResponseMessageMQTT AddTask(RequestMessageMQTT request)
        {
            // The client is disposed when the call returns or throws.
            using (var client = new SchedulerClient())
            {
                return MessageFactory.CreateAddTaskResponse(client.Contract.AddTask(MessageFactory.CreateAddTaskRequest(request)), request);
            }
        }

        /// <summary>
        /// The data point's task is removed and added again with the new settings.
        /// </summary>
        private ResponseMessageMQTT UpdateTask(RequestMessageMQTT request)
        {
            using (var client = new SchedulerClient())
            {
                // The delete's outcome is ignored: the add runs even when no task existed, and
                // only the add's answer is returned.
                client.Contract.DeleteTask(MessageFactory.CreateDeleteTaskRequest(request));
                return MessageFactory.CreateAddTaskResponse(client.Contract.AddTask(MessageFactory.CreateAddTaskRequest(request)), request);
            }
        }

        private ResponseMessageMQTT DeleteTask(RequestMessageMQTT request)
        {
            using (var client = new SchedulerClient())
            {
                return MessageFactory.CreateDeleteTaskResponse(client.Contract.DeleteTask(MessageFactory.CreateDeleteTaskRequest(request)), request);
            }
        }
    }
}
