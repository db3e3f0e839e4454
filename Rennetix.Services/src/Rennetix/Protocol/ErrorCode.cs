/*
 * Gives names to CmdResult codes for failed service reads and writes. Several names share one
 * code, so the value alone cannot tell them apart.
 */
namespace Rennetix.Protocol
{
	/// <summary>
	/// Error codes of a failed service read or write, as CmdResult codes.
	/// </summary>
	public static class ErrorCode
	{
		/// <summary>
		/// CommunicationErrors, ERROR_KO, FRAME_INVALID and PROTOCOL_READ_VALUE_ERROR all equal
		/// ERROR_COMMUNICATION, so one switch can use only one of them as a case label.
		/// </summary>
		public const int CommunicationErrors = CmdResult.ERROR_COMMUNICATION;
		/// <summary>
		/// InvalidState, ERROR_PARAM, ERROR_FORMAT, PROTOCOL_WRITE_BAD_TYPE and
		/// DEVICE_MEMORY_VALUE_NOT_SUFFICIENT all equal ERROR_CONFIG.
		/// </summary>
		public const int InvalidState = CmdResult.ERROR_CONFIG;
		public const int ERROR_OK = CmdResult.OK;
		public const int ERROR_KO = CmdResult.ERROR_COMMUNICATION;
		public const int ERROR_PARAM = CmdResult.ERROR_CONFIG;
		public const int ERROR_FORMAT = CmdResult.ERROR_CONFIG;
		public const int FRAME_INVALID = CmdResult.ERROR_COMMUNICATION;
		public const int PROTOCOL_READ_VALUE_ERROR = CmdResult.ERROR_COMMUNICATION;
		public const int PROTOCOL_READ_VALUE_EMPTY = CmdResult.ERROR_RESERVED;
		public const int PROTOCOL_WRITE_BAD_TYPE = CmdResult.ERROR_CONFIG;
		public const int DEVICE_MEMORY_VALUE_NOT_SUFFICIENT = CmdResult.ERROR_CONFIG;
	}
}
