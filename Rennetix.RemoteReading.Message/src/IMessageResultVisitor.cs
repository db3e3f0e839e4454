namespace Rennetix.RemoteReading.Message
{
	/// <summary>
	/// Marks the visitors of result messages.
	/// </summary>
	public interface IMessageResultVisitor
	{
	}
}
