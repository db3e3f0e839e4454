namespace Rennetix.DirisDevice
{
    using Rennetix.Protocol;

    /// <summary>
    /// Error codes of the device services, as CmdResult codes.
    /// </summary>
    public static class AppErrorCode
    {
        public const int INVALID_REQUEST = CmdResult.ERROR_CONFIG;
        public const int SERVICE_PROTOCOL_SPECIFIC_ERROR = CmdResult.ERROR_COMMUNICATION;
    }
}
