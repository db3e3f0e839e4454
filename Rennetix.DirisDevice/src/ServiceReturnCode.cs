namespace Rennetix.DirisDevice
{
    using Rennetix.Protocol;

    /// <summary>
    /// Error codes of the device services, as CmdResult codes.
    /// </summary>
    public static class ServiceReturnCode
    {
        public const int Failed = CmdResult.ERROR_COMMUNICATION;
        public const int ReadError = CmdResult.ERROR_COMMUNICATION;
    }
}
