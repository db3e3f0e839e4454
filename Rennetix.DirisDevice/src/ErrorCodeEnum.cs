namespace Rennetix.DirisDevice
{
    using Rennetix.Protocol;

    /// <summary>
    /// Error codes of the device services, as CmdResult codes.
    /// </summary>
    public enum ErrorCodeEnum
    {
        INVALID_VALUE = CmdResult.ERROR_CONFIG,
        READ_INVALID_DATA = CmdResult.ERROR_COMMUNICATION
    }
}
