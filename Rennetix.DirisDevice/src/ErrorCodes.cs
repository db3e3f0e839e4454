namespace Rennetix.DirisDevice
{
    using Rennetix.Protocol;

    /// <summary>
    /// Error codes of the device services, as CmdResult codes.
    /// </summary>
    public static class ErrorCodes
    {
        public const int BadConfiguration = CmdResult.ERROR_CONFIG;
        public const int CommunicationError = CmdResult.ERROR_COMMUNICATION;
        public const int FAILED_UNDEFINED_REASON = CmdResult.ERROR_COMMUNICATION;
        public const int FAILED_WHILE_READING = CmdResult.ERROR_COMMUNICATION;
        public const int WRITE_ERROR_WRONG_PARAMETER = CmdResult.ERROR_CONFIG;
    }
}
