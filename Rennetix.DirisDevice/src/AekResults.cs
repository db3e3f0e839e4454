namespace Rennetix.DirisDevice
{
    using Rennetix.Protocol;

    /// <summary>
    /// Error codes of the device services, as CmdResult codes.
    /// </summary>
    public enum AekResults
    {
        R_ERROR_MISC = CmdResult.ERROR_COMMUNICATION,
        R_ERROR_PARAMETERSNB = CmdResult.ERROR_CONFIG
    }
}
