namespace Rennetix.DirisDevice
{
    using Rennetix.Protocol;

    /// <summary>
    /// Error codes of the device services, as CmdResult codes.
    /// </summary>
    public static class LOG_TYPE
    {
        public const int RS_CMD_INVALID = CmdResult.ERROR_CONFIG;
        public const int RS_SEND_INVALID_COMMAND = CmdResult.ERROR_CONFIG;
        public const int RS_UNKNOWN_EXCEPTION = CmdResult.ERROR_EXCEPTION;
    }
}
