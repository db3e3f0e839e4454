namespace Rennetix.DirisDevice
{
    using Rennetix.Protocol;

    /// <summary>
    /// Error codes of the device services, as CmdResult codes.
    /// </summary>
    public static class Defines
    {
        public const int CMD_NOK = CmdResult.ERROR_COMMUNICATION;
        public const int CMD_NOK_BAD_PARAMETER = CmdResult.ERROR_CONFIG;
        public const int CMD_NOK_NOAUTH = CmdResult.ERROR_ACCESS;
    }
}
