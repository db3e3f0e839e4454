namespace Rennetix.DirisDevice
{
    using Rennetix.Protocol;

    /// <summary>
    /// Error codes of the device services, as CmdResult codes.
    /// </summary>
    public static class ServiceCommandError
    {
        public const int eREADCMD = CmdResult.ERROR_COMMUNICATION;
        public const int eWRITECMD = CmdResult.ERROR_COMMUNICATION;
    }
}
