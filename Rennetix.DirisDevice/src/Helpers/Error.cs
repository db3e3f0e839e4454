namespace Rennetix.DirisDevice.Helpers
{
    /// <summary>
    /// Request error codes, as CmdResult codes.
    /// </summary>
    public static class Error
    {
        public const int ERR_INVALID_PARAM = Rennetix.Protocol.CmdResult.ERROR_EXCEPTION;
    }
}
