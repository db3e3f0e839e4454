namespace Ixvetia.RemoteReading.Message
{
	/// <summary>
	/// Visitor interface for all scheduler request.
	/// </summary>
	public interface ISchedulerRequestVisitor : IMessageRequestVisitor, IMessageVisitor
	{
		/// <summary>
		/// Visits the add task request.
		/// </summary>
		/// <param name="request">The request.</param>
		/// <param name="param">The parameter.</param>
		/// <returns></returns>
		object VisitRequestAddTasks(RequestAddTasks request, object param);


		/// <summary>
		/// Visits the add task request.
		/// </summary>
		/// <param name="request">The request.</param>
		/// <param name="param">The parameter.</param>
		/// <returns></returns>
		object VisitRequestAddTask(RequestAddTask request, object param);

		/// <summary>
		/// Visits the delete task request.
		/// </summary>
		/// <param name="request">The request.</param>
		/// <param name="param">The parameter.</param>
		/// <returns></returns>
		object VisitRequestDeleteTask(RequestDeleteTask request, object param);

		/// <summary>
		/// Visits the tasks statistic request.
		/// </summary>
		/// <param name="request">The request.</param>
		/// <param name="param">The parameter.</param>
		/// <returns></returns>
		object VisitRequestTasksStatistic(RequestTasksStatistic request, object param);

		/// <summary>
		/// Visits the activate statistic request.
		/// </summary>
		/// <param name="request">The request.</param>
		/// <param name="param">The parameter.</param>
		/// <returns></returns>
		object VisitRequestActivateStatistics(RequestActivateStatistics request, object param);

		/// <summary>
		/// Visits the get software alarms services request.
		/// </summary>
		/// <param name="request">Request message.</param>
		/// <param name="param">The parameter.</param>
		/// <returns></returns>
		object VisitRequestGetSoftwareAlarmsServices(EmptyRequestMessage request, object param);
	}
}
