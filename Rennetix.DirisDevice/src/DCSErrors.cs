namespace Rennetix.DirisDevice
{
    using Rennetix.Protocol;

    /// <summary>
    /// Error codes of the device services, as CmdResult codes.
    /// </summary>
    public enum DCSErrors
    {
        TM_ERR_DEV_VALUE = CmdResult.ERROR_CONFIG
    }
}
