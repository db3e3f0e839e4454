namespace Ixvetia.RemoteReading.Message
{
	/// <summary>
	/// Marks the visitors of request messages.
	/// </summary>
	public interface IMessageRequestVisitor
	{
	}
}
