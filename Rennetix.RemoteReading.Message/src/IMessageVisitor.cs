namespace Rennetix.RemoteReading.Message
{
	/// <summary>
	/// Base of every visitor that a message's Accept hands itself to.
	/// </summary>
	public interface IMessageVisitor
	{
	}
}
