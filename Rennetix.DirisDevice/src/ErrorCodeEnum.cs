namespace Rennetix.DirisDevice
{
    using Rennetix.Protocol;

    /// <summary>
    /// Error codes of the device services, as CmdResult codes.
    /// </summary>
    public static class ErrorCodeEnum
    {
        public const int INVALID_VALUE = CmdResult.ERROR_CONFIG;
        public const int READ_INVALID_DATA = CmdResult.ERROR_COMMUNICATION;
    }
}
