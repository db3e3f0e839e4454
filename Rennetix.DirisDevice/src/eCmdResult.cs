namespace Rennetix.DirisDevice
{
    using Rennetix.Protocol;

    /// <summary>
    /// Error codes of the device services, as CmdResult codes.
    /// </summary>
    public enum eCmdResult
    {
        DATA_NOT_READY = CmdResult.ERROR_RESERVED,
        FAILED_TO_READ_CIRCUIT_BREAKER_LOAD = CmdResult.ERROR_COMMUNICATION,
        INCOMPLETE_REQUEST = CmdResult.ERROR_RESERVED,
        INVALID_COMMAND_PARAM = CmdResult.ERROR_CONFIG,
        INVALID_PARAMETERS = CmdResult.ERROR_CONFIG
    }
}
