namespace Rennetix.DirisDevice
{
    using Rennetix.Protocol;

    /// <summary>
    /// Error codes of the device services, as CmdResult codes.
    /// </summary>
    public static class EnumGenMessageCode
    {
        public const int ERROR_INTERNAL = CmdResult.ERROR_EXCEPTION;
        public const int ERROR_METHODPARAM = CmdResult.ERROR_CONFIG;
    }
}
