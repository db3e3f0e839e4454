namespace Ixvetia.RemoteReading.Message
{
	/// <summary>
	/// Visitor interface for all authentification request.
	/// </summary>
	public interface IAuthentificationRequestVisitor : IMessageRequestVisitor, IMessageVisitor
	{
		/// <summary>
		/// Visits the connect.
		/// </summary>
		/// <param name="request">The request.</param>
		/// <param name="param">The parameter.</param>
		/// <returns></returns>
		object VisitRequestConnect(RequestConnect request, object param);
		/// <summary>
		/// Visits the disconnect.
		/// </summary>
		/// <param name="request">The request.</param>
		/// <param name="param">The parameter.</param>
		/// <returns></returns>
		object VisitRequestDisconnect(RequestDisconnect request, object param);
	}
}
