namespace Ixvetia.RemoteReading.Message
{
	/// <summary>
	/// Default treatment for the service messages.
	/// </summary>
	public interface IDeviceServiceRequestVisitor : IMessageRequestVisitor, IMessageVisitor
	{
		/// <summary>
		/// Visits the browse Service request.
		/// </summary>
		/// <param name="requestMessage">The request message.</param>
		/// <param name="param">The param.</param>
		/// <returns></returns>
		object VisitRequestBrowseService(RequestBrowseService requestMessage, object param);
		/// <summary>
		/// Visits the read Service request.
		/// </summary>
		/// <param name="requestMessage">The request message.</param>
		/// <param name="param">The param.</param>
		/// <returns></returns>
		object VisitRequestReadService(RequestReadService requestMessage, object param);
		/// <summary>
		/// Visits the read Service request.
		/// </summary>
		/// <param name="requestMessage">The request message.</param>
		/// <param name="param">The param.</param>
		/// <returns></returns>
		object VisitRequestReadServices(RequestReadServices requestMessage, object param);
		/// <summary>
		/// Visits the write Service request.
		/// </summary>
		/// <param name="requestMessage">The request message.</param>
		/// <param name="param">The param.</param>
		/// <returns></returns>
		object VisitRequestWriteService(RequestWriteService requestMessage, object param);
		/// <summary>
		/// Visits the browse Service names request.
		/// </summary>
		/// <param name="requestMessage">The request message.</param>
		/// <param name="param">The param.</param>
		/// <returns></returns>
		object VisitRequestBrowseServicesNames(RequestBrowseServicesNames requestMessage, object param);

		/// <summary>
		/// Visits the read Service by its name request.
		/// </summary>
		/// <param name="requestMessage">The request message.</param>
		/// <param name="param">The param.</param>
		/// <returns></returns>
		object VisitRequestReadServiceByName(RequestReadServiceByName requestMessage, object param);

		/// <summary>
		/// Visits the browse commandable Service request.
		/// </summary>
		/// <param name="requestMessage">The request message.</param>
		/// <param name="param">The param.</param>
		/// <returns></returns>
		object VisitRequestBrowseCommandableService(RequestBrowseCommandableService requestMessage, object param);
		/// <summary>
		/// Visits the browse writable Service request.
		/// </summary>
		/// <param name="requestMessage">The request message.</param>
		/// <param name="param">The param.</param>
		/// <returns></returns>
		object VisitRequestBrowseWritableService(RequestBrowseWritableService requestMessage, object param);
		/// <summary>
		/// Visits the update Service refresh rate request.
		/// </summary>
		/// <param name="requestMessage">The request message.</param>
		/// <param name="param">The param.</param>
		/// <returns></returns>
		object VisitRequestUpdateServiceRefreshRate(RequestUpdateServiceRefreshRate requestMessage, object param);

		/// <summary>
		/// Visits the add Service request.
		/// </summary>
		/// <param name="requestMessage">The request message.</param>
		/// <param name="param">The param.</param>
		/// <returns></returns>
		object VisitRequestAddService(RequestAddService requestMessage, object param);

		/// <summary>
		/// Visits the remove Service request.
		/// </summary>
		/// <param name="requestMessage">The request message.</param>
		/// <param name="param">The param.</param>
		/// <returns></returns>
		object VisitRequestRemoveService(RequestRemoveService requestMessage, object param);
	}
}
