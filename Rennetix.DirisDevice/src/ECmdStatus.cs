namespace Rennetix.DirisDevice
{
    using Rennetix.Protocol;

    /// <summary>
    /// Error codes of the device services, as CmdResult codes.
    /// </summary>
    public static class ECmdStatus
    {
        public const int CMD_UNKNOWN_ERROR = CmdResult.ERROR_COMMUNICATION;
        public const int CMD_WRONG_VALUE = CmdResult.ERROR_CONFIG;
    }
}
