namespace Rennetix.DirisDevice
{
    using Rennetix.Protocol;

    /// <summary>
    /// Error codes of the device services, as CmdResult codes.
    /// </summary>
    public enum CmdResultGenericError
    {
        CONCRETE_DATA_TYPE_ERROR = CmdResult.ERROR_CONFIG,
        FAILED = CmdResult.ERROR_COMMUNICATION
    }
}
