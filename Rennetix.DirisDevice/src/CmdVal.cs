namespace Rennetix.DirisDevice
{
    using Rennetix.Protocol;

    /// <summary>
    /// Error codes of the device services, as CmdResult codes.
    /// </summary>
    public static class CmdVal
    {
        public const int CMD_ERROR_BAD_PARAMETER = CmdResult.ERROR_CONFIG;
        public const int CMD_ERROR_OTHER = CmdResult.ERROR_COMMUNICATION;
        public const int CMD_ERROR_TIMEOUT = CmdResult.ERROR_COMMUNICATION;
        public const int CMD_ERROR_WRONG_MODE = CmdResult.ERROR_CONFIG;
    }
}
