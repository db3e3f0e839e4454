namespace Rennetix.Services
{
    /// <summary>
    /// Service read/write failures, as CmdResult codes.
    /// </summary>
    public static class Return
    {
        public const int NOT_AVAILABLE = Rennetix.Protocol.CmdResult.ERROR_RESERVED;
        public const int READ_FAIL = Rennetix.Protocol.CmdResult.ERROR_COMMUNICATION;
        public const int WRITE_FAIL = Rennetix.Protocol.CmdResult.ERROR_COMMUNICATION;
    }
}
