namespace Ixvetia.RemoteReading.Message
{
	/// <summary>
	/// Default treatment for the Service messages.
	/// </summary>
	public interface IDeviceServiceResultVisitor: IMessageResultVisitor, IMessageVisitor
	{
		/// <summary>
		/// Visits the result Service.
		/// </summary>
		/// <param name="request">The request.</param>
		/// <param name="param">The param.</param>
		/// <returns></returns>
		object VisitResultBrowseService(ResultBrowseService request, object param);
		/// <summary>
		/// Visits the result Service.
		/// </summary>
		/// <param name="request">The request.</param>
		/// <param name="param">The param.</param>
		/// <returns></returns>
		object VisitResultReadService(ResultReadService request, object param);

		/// <summary>
		/// Visits the result Service.
		/// </summary>
		/// <param name="request">The request.</param>
		/// <param name="param">The param.</param>
		/// <returns></returns>
		object VisitResultReadServices(ResultReadServices request, object param);
		/// <summary>
		/// Visits the result Service.
		/// </summary>
		/// <param name="resultWriteService">The result write Service.</param>
		/// <param name="param">The param.</param>
		/// <returns></returns>
		object VisitResultWriteService(ResultWriteService resultWriteService, object param);

		/// <summary>
		/// Visits the result browse Service names.
		/// </summary>
		/// <param name="request">The request.</param>
		/// <param name="param">The param.</param>
		/// <returns></returns>
		object VisitResultBrowseServicesNames(ResultBrowseServicesNames request, object param);

		/// <summary>
		/// Visits the result read Service by its name.
		/// </summary>
		/// <param name="request">The request.</param>
		/// <param name="param">The param.</param>
		/// <returns></returns>
		object VisitResultReadServiceByName(ResultReadServiceByName request, object param);

		/// <summary>
		/// Visits the result browse commandable Service.
		/// </summary>
		/// <param name="request">The request.</param>
		/// <param name="param">The param.</param>
		/// <returns></returns>
		object VisitResultBrowseCommandableService(ResultBrowseCommandableService request, object param);

		/// <summary>
		/// Visits the result browse writable Service.
		/// </summary>
		/// <param name="request">The request.</param>
		/// <param name="param">The param.</param>
		/// <returns></returns>
		object VisitResultBrowseWritableService(ResultBrowseWritableService request, object param);

		/// <summary>
		/// Visits the result Service refresh rate.
		/// </summary>
		/// <param name="request">The request.</param>
		/// <param name="param">The param.</param>
		/// <returns></returns>
		object VisitResultUpdateServiceRefreshRate(ResultUpdateServiceRefreshRate request, object param);

		/// <summary>
		/// Visits the result add Service.
		/// </summary>
		/// <param name="request">The request.</param>
		/// <param name="param">The param.</param>
		/// <returns></returns>
		object VisitResultAddService(ResultAddService request, object param);

		/// <summary>
		/// Visits the result remove Service.
		/// </summary>
		/// <param name="request">The request.</param>
		/// <param name="param">The param.</param>
		/// <returns></returns>
		object VisitResultRemoveService(ResultRemoveService request, object param);
	}
}
