namespace Rennetix.Protocol
{
	/// <summary>
	/// Error codes of a failed read or write, as CmdResult codes.
	/// </summary>
	public enum CmdResultCode
	{
		Error__Timeout = CmdResult.ERROR_COMMUNICATION,
		Error__CmdNotDone = CmdResult.ERROR_RESERVED
	}
}
