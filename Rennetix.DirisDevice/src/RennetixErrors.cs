namespace Rennetix.DirisDevice
{
    using Rennetix.Protocol;

    /// <summary>
    /// Error codes of the device services, as CmdResult codes.
    /// </summary>
    public static class RennetixErrors
    {
        public const int INTERNAL_ERROR = CmdResult.ERROR_EXCEPTION;
        public const int READ_FAILED = CmdResult.ERROR_COMMUNICATION;
    }
}
