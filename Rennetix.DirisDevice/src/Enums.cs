namespace Rennetix.DirisDevice
{
    using Rennetix.Protocol;

    /// <summary>
    /// Error codes of the device services, as CmdResult codes.
    /// </summary>
    public static class Enums
    {
        public static class CmdResultKo
        {
            public const int ErrorReadProtocol = CmdResult.ERROR_COMMUNICATION;
            public const int ErrorWriteProtocol = CmdResult.ERROR_COMMUNICATION;
        }
    }
}
