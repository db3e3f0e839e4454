namespace Rennetix.DirisDevice
{
    using Rennetix.Protocol;

    /// <summary>
    /// Error codes of the device services, as CmdResult codes.
    /// </summary>
    public enum DriverEnumError
    {
        BAD_PARAMS = CmdResult.ERROR_CONFIG,
        DATA_RECEIVED_CORRUPTED = CmdResult.ERROR_COMMUNICATION
    }
}
