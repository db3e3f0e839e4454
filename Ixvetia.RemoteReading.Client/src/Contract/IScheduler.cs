/*
 * Declares the scheduler's WCF operations, each taking one request message and returning its own
 * result type. Tasks are added singly or in a batch and deleted. Their statistics are read and
 * switched on through separate operations.
 */
using System.ServiceModel;
using Extensions;
using Ixvetia.RemoteReading.Message;

namespace Ixvetia.RemoteReading.Contract
{
    /// <summary>
    /// Contract of the scheduler service: one operation per request of ISchedulerRequestVisitor.
    /// </summary>
    [ServiceContract]
    public interface IScheduler
    {
        [OperationContract]
        [NetDataContract]
        ResultAddTask AddTask(RequestAddTask request);

        [OperationContract]
        [NetDataContract]
        ResultAddTasks AddTasks(RequestAddTasks request);

        [OperationContract]
        [NetDataContract]
        ResultDeleteTask DeleteTask(RequestDeleteTask request);

        [OperationContract]
        [NetDataContract]
        ResultTasksStatistic TasksStatistic(RequestTasksStatistic request);

        [OperationContract]
        [NetDataContract]
        ResultActivateStatistics ActivateStatistics(RequestActivateStatistics request);

        /// <summary>
        /// The request type is named RequestGetSoftAlarmsServices rather than after the operation.
        /// </summary>
        [OperationContract]
        [NetDataContract]
        ResultGetSoftwareAlarmsServices GetSoftwareAlarmsServices(RequestGetSoftAlarmsServices request);
    }
}
