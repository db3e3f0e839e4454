namespace Rennetix.DirisDevice
{
    using Rennetix.Protocol;

    /// <summary>
    /// Error codes of the device services, as CmdResult codes.
    /// </summary>
    public enum LOG_TYPE
    {
        RS_CMD_INVALID = CmdResult.ERROR_CONFIG,
        RS_SEND_INVALID_COMMAND = CmdResult.ERROR_CONFIG,
        RS_UNKNOWN_EXCEPTION = CmdResult.ERROR_EXCEPTION
    }
}
