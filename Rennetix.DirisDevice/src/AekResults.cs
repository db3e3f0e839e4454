namespace Rennetix.DirisDevice
{
    using Rennetix.Protocol;

    /// <summary>
    /// Error codes of the device services, as CmdResult codes.
    /// </summary>
    public static class AekResults
    {
        public const int R_ERROR_MISC = CmdResult.ERROR_COMMUNICATION;
        public const int R_ERROR_PARAMETERSNB = CmdResult.ERROR_CONFIG;
    }
}
