namespace Rennetix.DirisDevice
{
    using Rennetix.Protocol;

    /// <summary>
    /// Error codes of the device services, as CmdResult codes.
    /// </summary>
    public static class eCmdResult
    {
        public const int DATA_NOT_READY = CmdResult.ERROR_RESERVED;
        public const int FAILED_TO_READ_CIRCUIT_BREAKER_LOAD = CmdResult.ERROR_COMMUNICATION;
        public const int INCOMPLETE_REQUEST = CmdResult.ERROR_RESERVED;
        public const int INVALID_COMMAND_PARAM = CmdResult.ERROR_CONFIG;
        public const int INVALID_PARAMETERS = CmdResult.ERROR_CONFIG;
    }
}
