/*
 * Each public operation wraps its request and a fresh result in Service.Call. Call checks the
 * session inside a WCF call, then dispatches through request.Accept to the matching Visit method
 * on this class. Most Visit methods go through Route, whose proxy manager either forwards the
 * request to a distant IScheduler and keeps its answer, or runs a local action against the
 * Schedule service. With PerCall, each call gets a new instance, while the static state in Service
 * is shared.
 */
using Ixvetia.RemoteReading.Contract;
using Ixvetia.RemoteReading.Dto;
using Ixvetia.RemoteReading.Message;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;

namespace Ixvetia.RemoteReading.Service
{
    /// <summary>
    /// Schedules device tasks in the Schedule service: a task's action is mapped for the default
    /// site and sent with the client, whose address tells where the read values are published.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    public class SchedulerService : Service, IScheduler, ISchedulerRequestVisitor
    {
        /// <summary>
        /// The returned object can be the distant server's answer rather than the result passed in.
        /// </summary>
        public ResultAddTask AddTask(RequestAddTask request) { return Call(request, new ResultAddTask()); }
        public ResultAddTasks AddTasks(RequestAddTasks request) { return Call(request, new ResultAddTasks()); }
        public ResultDeleteTask DeleteTask(RequestDeleteTask request) { return Call(request, new ResultDeleteTask()); }
        public ResultTasksStatistic TasksStatistic(RequestTasksStatistic request) { return Call(request, new ResultTasksStatistic()); }
        public ResultActivateStatistics ActivateStatistics(RequestActivateStatistics request) { return Call(request, new ResultActivateStatistics()); }

        /// <summary>
        /// The request's Accept visits nothing, so the visitor method is called here.
        /// </summary>
        public ResultGetSoftwareAlarmsServices GetSoftwareAlarmsServices(RequestGetSoftAlarmsServices request)
        {
            var result = new ResultGetSoftwareAlarmsServices();
            // The visitor method is implemented explicitly, so it is reached through the interface
            // cast. It receives null as the request and the result as param.
            CallInternalOperation(request, result, () => ((ISchedulerRequestVisitor)this).VisitRequestGetSoftwareAlarmsServices(null, result));
            return result;
        }

        public object VisitRequestAddTask(RequestAddTask request, object param)
        {
            var result = (ResultAddTask)param;
            // deviceId is null when the action is not an ActionDeviceDto. The proxy manager is
            // then chosen from that null id.
            var deviceId = (request.Task.Action as ActionDeviceDto)?.DeviceID;
            return Route(ProxyManagerAbstractFactory.CreateSchedulerClientFactory().CreateProxyManagerFromDeviceId(deviceId), request, result,
                distant => distant.AddTask(request),
                () => SetOperationResult(result.Result, Add(request, new[] { request.Task }), string.Format("Unable to add the task {0}", request.Task)));
        }

        public object VisitRequestAddTasks(RequestAddTasks request, object param)
        {
            var result = (ResultAddTasks)param;
            // There is no routing here: all tasks are added through the local Schedule service.
            SetOperationResult(result.Result, Add(request, request.Tasks), "Unable to add the tasks");
            return result;
        }

        /// <summary>
        /// A task is found by its device, client and data point (the variable reference), or by
        /// the device service it reads when no data point is named; without a device, the tasks of
        /// every device that read the service are removed.
        /// </summary>
        public object VisitRequestDeleteTask(RequestDeleteTask request, object param)
        {
            var result = (ResultDeleteTask)param;
            // action is null for any action type other than ActionServerITDto.
            var action = request.Task.Action as ActionServerITDto;
            return Route(ProxyManagerAbstractFactory.CreateSchedulerClientFactory().CreateProxyManagerFromDeviceId(action?.DeviceID), request, result,
                distant => distant.DeleteTask(request),
                () =>
                {
                    var clientId = request.Client?.Identifier;
                    // The && short-circuits, so a null action never reaches the Schedule service
                    // and the result fails with "Unable to delete the task". An empty
                    // VariableReference selects removal by service name.
                    var deleted = action != null && CallSchedule(schedule => string.IsNullOrEmpty(action.VariableReference)
                        ? schedule.RemoveServerItConfEltByServiceName(action.DeviceServiceName, action.DeviceID, clientId)
                        : schedule.RemoveServerItConfElt(action.VariableReference, action.DeviceID, clientId));
                    SetOperationResult(result.Result, deleted, string.Format("Unable to delete the task {0}", request.Task));
                });
        }

        public object VisitRequestTasksStatistic(RequestTasksStatistic request, object param)
        {
            var result = (ResultTasksStatistic)param;
            // Statistics are routed by the request's RasIP, not by a device id.
            return Route(ProxyManagerAbstractFactory.CreateSchedulerClientFactory().CreateProxyManager(request.RasIP), request, result,
                distant => distant.TasksStatistic(request),
                () =>
                {
                    // Success is set whenever no exception occurs. Exceptions are turned into
                    // error codes by CallInternalOperation.
                    result.TaskStatistic = Mapper.Map(CallSchedule(schedule => schedule.GetTasksStatistic()));
                    SetOperationResult(result.Result, true, null);
                });
        }

        public object VisitRequestActivateStatistics(RequestActivateStatistics request, object param)
        {
            var result = (ResultActivateStatistics)param;
            return Route(ProxyManagerAbstractFactory.CreateSchedulerClientFactory().CreateProxyManager(request.RasIP), request, result,
                distant => distant.ActivateStatistics(request),
                () =>
                {
                    // The lambda returns true only so that it fits the generic Func parameter of
                    // CallSchedule.
                    CallSchedule(schedule => { schedule.ActivateStatistics(request.Activate); return true; });
                    SetOperationResult(result.Result, true, null);
                });
        }

        /// <summary>
        /// The software alarms the Schedule service can compute, with the services each reads.
        /// </summary>
        object ISchedulerRequestVisitor.VisitRequestGetSoftwareAlarmsServices(EmptyRequestMessage request, object param)
        {
            var result = (ResultGetSoftwareAlarmsServices)param;
            var alarms = CallSchedule(schedule => schedule.GetSoftwareAlarmsServices());
            // A null answer leaves Alarms null and marks the result as failed.
            result.Alarms = alarms?.Alarms.Select(Mapper.MapToAlarmDefinitionDto).ToList();
            SetOperationResult(result.Result, alarms != null, "Unable to get the software alarms");
            return result;
        }

        /// <summary>
        /// Every task must get an identifier from the Schedule service (0 is a task refused).
        /// </summary>
        private bool Add(RequestMessage request, IEnumerable<TaskDto> tasks)
        {
            // The request's own client address comes first, then the address of the matching
            // connected client.
            var clientAddress = request.Client?.ClientAddress ?? GetClient(request)?.ClientAddress;
            var taskConfigs = Mapper.Map(tasks, request.Client, DefaultSite, clientAddress);
            var ids = CallSchedule(schedule => schedule.AddTasks(taskConfigs)).ToList();
            // For example, three configs that come back as ids [12, 0, 15] fail because of the 0,
            // and two ids for three configs fail on the count. If both are empty, the method
            // returns true.
            return ids.Count == taskConfigs.Count && ids.All(id => id != 0);
        }

        private TResult Route<TResult>(SchedulerServiceProxyManager proxyManager, RequestMessage request, TResult result, Func<IScheduler, TResult> distantCall, Action localCall)
        {
            // The lambda captures result. The distant path replaces it with the remote answer,
            // while the local path changes the original object in place, so whichever object is
            // current gets returned.
            proxyManager.CallMethod(GetClient(request), client => result = distantCall(client.Contract), localCall);
            return result;
        }
    }
}
