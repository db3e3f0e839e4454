namespace Rennetix.DirisDevice
{
    using Rennetix.Protocol;

    /// <summary>
    /// Error codes of the device services, as CmdResult codes.
    /// </summary>
    public enum EnumGenMessageCode
    {
        ERROR_INTERNAL = CmdResult.ERROR_EXCEPTION,
        ERROR_METHODPARAM = CmdResult.ERROR_CONFIG
    }
}
