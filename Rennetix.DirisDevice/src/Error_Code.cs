namespace Rennetix.DirisDevice
{
    using Rennetix.Protocol;

    /// <summary>
    /// Error codes of the device services, as CmdResult codes.
    /// </summary>
    public static class Error_Code
    {
        public const int DIRIS_E_DATAREAD = CmdResult.ERROR_COMMUNICATION;
        public const int GEN_INVALID_PARAM = CmdResult.ERROR_CONFIG;
    }
}
