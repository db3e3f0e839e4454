namespace Rennetix.DirisDevice
{
    using Rennetix.Protocol;

    /// <summary>
    /// Error codes of the device services, as CmdResult codes.
    /// </summary>
    public enum Error_Code
    {
        DIRIS_E_DATAREAD = CmdResult.ERROR_COMMUNICATION,
        GEN_INVALID_PARAM = CmdResult.ERROR_CONFIG
    }
}
