namespace Ixvetia.RemoteReading.Message
{
	/// <summary>
	/// Visitor interface for all scheduler result.
	/// </summary>
	public interface ISchedulerResultVisitor : IMessageRequestVisitor, IMessageVisitor
	{
		/// <summary>
		/// Visits the result add task.
		/// </summary>
		/// <param name="request">The request.</param>
		/// <param name="param">The parameter.</param>
		/// <returns></returns>
		object VisitResultAddTasks(ResultAddTasks request, object param);

		/// <summary>
		/// Visits the result add task.
		/// </summary>
		/// <param name="request">The request.</param>
		/// <param name="param">The parameter.</param>
		/// <returns></returns>
		object VisitResultAddTask(ResultAddTask request, object param);

		/// <summary>
		/// Visits the result delete task.
		/// </summary>
		/// <param name="request">The request.</param>
		/// <param name="param">The parameter.</param>
		/// <returns></returns>
		object VisitResultDeleteTask(ResultDeleteTask request, object param);

		/// <summary>
		/// Visits the result tasks statistic.
		/// </summary>
		/// <param name="request">The request.</param>
		/// <param name="param">The parameter.</param>
		/// <returns></returns>
		object VisitResultTasksStatistic(ResultTasksStatistic request, object param);

		/// <summary>
		/// Visits the result activate statistics.
		/// </summary>
		/// <param name="request">The request.</param>
		/// <param name="param">The parameter.</param>
		/// <returns></returns>
		object VisitResultActivateStatistics(ResultActivateStatistics request, object param);

		/// <summary>
		/// Visits the result get software alarms services.
		/// </summary>
		/// <param name="request">Request message.</param>
		/// <param name="param">The param.</param>
		/// <returns></returns>
		object VisitResultGetSoftwareAlarmsServices(ResultGetSoftwareAlarmsServices request, object param);
	}
}
