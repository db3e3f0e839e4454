namespace Rennetix.DirisDevice
{
    using Rennetix.Protocol;

    /// <summary>
    /// Error codes of the device services, as CmdResult codes.
    /// </summary>
    public enum BackResultParam
    {
        E_VALUE_FORMAT = CmdResult.ERROR_CONFIG
    }
}
