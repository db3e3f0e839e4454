/*
 * Defines the WCF service contracts for a scheduler. ISchedule adds, updates, removes and lists
 * tasks, each identified by a ulong. IScheduleEx1 inherits ISchedule and adds batch adds, removal
 * by device, task statistics and alarm definitions under an explicit contract namespace and name.
 * Every operation is marked NetDataContract as well as OperationContract.
 */
using System.Collections.Generic;
using System.ServiceModel;
using Extensions;
using Rennetix.ScheduleDataAccessLayer.Model;

namespace Rennetix.ScheduleWCFSidesItf
{
    [ServiceContract]
    public interface ISchedule
    {
        /// <summary>
        /// Returns a ulong id, the same type that RemoveTask and UpdateTask take.
        /// </summary>
        [OperationContract]
        [NetDataContract]
        ulong AddTask(Trigger condition, ActionConfig action);

        [OperationContract]
        [NetDataContract]
        bool RemoveServerItConfElt(string serverITReference, string deviceId, string clientId);

        [OperationContract]
        [NetDataContract]
        bool RemoveTask(ulong taskId);

        [OperationContract]
        [NetDataContract]
        bool RemoveServerItConfEltByServiceName(string serviceName, string deviceId, string clientId);

        [OperationContract]
        [NetDataContract]
        bool UpdateTask(ulong taskId, Trigger condition);

        /// <summary>
        /// Takes whole task objects rather than ids, unlike UpdateTask.
        /// </summary>
        [OperationContract]
        [NetDataContract]
        bool UpdateTasks(List<TaskBase> modifiedTasks);

        [OperationContract]
        [NetDataContract]
        IList<TaskBase> BrowseTasks();

        [OperationContract]
        [NetDataContract]
        IList<TaskBase> BrowseTasksByDevices(string deviceId);
    }

    [ServiceContract(Namespace = "http://Rennetix.Scheduler/2010/09/21", Name = "Rennetix.Framework.Service.SchedulerService")]
    public interface IScheduleEx1 : ISchedule
    {
        /// <summary>
        /// Returns one ulong id for the tasks it is given.
        /// </summary>
        [OperationContract]
        [NetDataContract]
        IEnumerable<ulong> AddTasks(IEnumerable<TaskConfig> tasks);

        [OperationContract]
        [NetDataContract]
        bool RemoveTasksByDevices(string deviceId, string clientId);

        [OperationContract]
        [NetDataContract]
        IEnumerable<TaskStatistic> GetTasksStatistic();

        [OperationContract]
        [NetDataContract]
        void ActivateStatistics(bool activate);

        [OperationContract]
        [NetDataContract]
        AlarmDefinitions GetSoftwareAlarmsServices();
    }
}
