namespace Rennetix.DirisDevice
{
    using Rennetix.Protocol;

    /// <summary>
    /// Error codes of the device services, as CmdResult codes.
    /// </summary>
    public static class EServiceError
    {
        public const int eErrorInvalidParam = CmdResult.ERROR_CONFIG;
        public const int eErrorLinkSpecific = CmdResult.ERROR_COMMUNICATION;
    }
}
