namespace Ixvetia.RemoteReading.Message
{
	/// <summary>
	/// Generic result visitor interface
	/// </summary>
	public interface IAuthentificationResultVisitor : IMessageResultVisitor, IMessageVisitor
	{
		/// <summary>
		/// Visits the result connect.
		/// </summary>
		/// <param name="request">The request.</param>
		/// <param name="param">The parameter.</param>
		/// <returns></returns>
		object VisitResultConnect(ResultConnect request, object param);
		/// <summary>
		/// Visits the result disconnect.
		/// </summary>
		/// <param name="reques">The reques.</param>
		/// <param name="param">The parameter.</param>
		/// <returns></returns>
		object VisitResultDisconnect(ResultDisconnect reques, object param);
	}
}
