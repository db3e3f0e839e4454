namespace Rennetix.DirisDevice
{
    using Rennetix.Protocol;

    /// <summary>
    /// Error codes of the device services, as CmdResult codes.
    /// </summary>
    public enum RennetixErrors
    {
        INTERNAL_ERROR = CmdResult.ERROR_EXCEPTION,
        READ_FAILED = CmdResult.ERROR_COMMUNICATION
    }
}
