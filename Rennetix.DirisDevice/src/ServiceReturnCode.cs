namespace Rennetix.DirisDevice
{
    using Rennetix.Protocol;

    /// <summary>
    /// Error codes of the device services, as CmdResult codes.
    /// </summary>
    public enum ServiceReturnCode
    {
        Failed = CmdResult.ERROR_COMMUNICATION,
        ReadError = CmdResult.ERROR_COMMUNICATION
    }
}
