namespace Rennetix.DirisDevice
{
    using Rennetix.Protocol;

    /// <summary>
    /// Error codes of the device services, as CmdResult codes.
    /// </summary>
    public static class eCmdRetCode
    {
        public const int READ_KO = CmdResult.ERROR_COMMUNICATION;
        public const int WRITE_OTHER_NOK = CmdResult.ERROR_COMMUNICATION;
    }
}
