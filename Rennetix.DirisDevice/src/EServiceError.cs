namespace Rennetix.DirisDevice
{
    using Rennetix.Protocol;

    /// <summary>
    /// Error codes of the device services, as CmdResult codes.
    /// </summary>
    public enum EServiceError
    {
        eErrorInvalidParam = CmdResult.ERROR_CONFIG,
        eErrorLinkSpecific = CmdResult.ERROR_COMMUNICATION
    }
}
