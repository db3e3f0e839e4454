namespace Rennetix.DirisDevice
{
    using Rennetix.Protocol;

    /// <summary>
    /// Error codes of the device services, as CmdResult codes.
    /// </summary>
    public static class ResultCode
    {
        public const int EXE_ERROR = CmdResult.ERROR_COMMUNICATION;
        public const int Error = CmdResult.ERROR_COMMUNICATION;
        public const int PARAM_EXCEPTION = CmdResult.ERROR_EXCEPTION;
    }
}
