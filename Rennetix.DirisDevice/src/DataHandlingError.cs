namespace Rennetix.DirisDevice
{
    using Rennetix.Protocol;

    /// <summary>
    /// Error codes of the device services, as CmdResult codes.
    /// </summary>
    public enum DataHandlingError
    {
        DATA_CANNOT_BE_READ = CmdResult.ERROR_COMMUNICATION
    }
}
