/*
 * Builds the request messages for the scheduler. Each task's action is an ActionServerITDto that
 * names a device and a device service, and the data point id is what goes into the service name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixvetia.RemoteReading.Dto;
using Ixvetia.RemoteReading.Message;
using log4net;

namespace Ixvetia.RemoteReading.Service
{
    static class MessageFactory
    {
        static ILog _logger = LogManager.GetLogger(typeof(MessageFactory));

        internal static RequestBrowseDevice CreateBrowseDeviceRequest()
        {
            return new RequestBrowseDevice();
        }

        /// <summary>
        /// Every task shares the same TriggerCyclicDto instance. ToList runs the Select chain at
        /// once, so the request holds a fixed list. An empty idDevices gives an empty Tasks list.
        /// </summary>
        internal static RequestAddTasks CreateAddTasksRequest(IEnumerable<String> idDevices, TimeSpan pollingTime, String dataPointId)
        {
            RequestAddTasks requestAddTask = new RequestAddTasks();
            var trigger = new TriggerCyclicDto(pollingTime);

            requestAddTask.Tasks = idDevices.Select( deviceId => CreateActionCode(deviceId, dataPointId) )
                                            .Select(action => new TaskDto{ Trigger = trigger, Action = action }).ToList();

            return requestAddTask;
        }

        internal static RequestAddTask CreateAddTaskRequest(String deviceId, ClientDto client, TimeSpan pollingTime, String dataPointId)
        {
            // Trigger and Action are written onto the Task that the request already holds, so that
            // Task must not be null.
            RequestAddTask requestAddTask = new RequestAddTask(client);
            requestAddTask.Task.Trigger = new TriggerCyclicDto(pollingTime);
            requestAddTask.Task.Action = CreateActionCode(deviceId, dataPointId);

            return requestAddTask;
        }

        internal static RequestDeleteTask CreateDeleteTaskRequest(String deviceId, String dataPointId)
        {
            // Only the action is filled in, with no trigger and no client. SchedulerService then
            // removes the task by device service name, because VariableReference stays unset.
            RequestDeleteTask requestDeleteTask = new RequestDeleteTask();
            requestDeleteTask.Task.Action = CreateActionCode(deviceId, dataPointId);
            return requestDeleteTask;
        }

        private static ActionDto CreateActionCode(String deviceId, String serviceId)
        {
            // serviceId is stored as DeviceServiceName, so for example ("D1", "P7") gives DeviceID
            // "D1" and DeviceServiceName "P7".
            var actionCode = new ActionServerITDto
                                    {
                                        DeviceID = deviceId,
                                        DeviceServiceName = serviceId,
                                    };
            return actionCode;
        }
    }
}
