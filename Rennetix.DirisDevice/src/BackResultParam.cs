namespace Rennetix.DirisDevice
{
    using Rennetix.Protocol;

    /// <summary>
    /// Error codes of the device services, as CmdResult codes.
    /// </summary>
    public static class BackResultParam
    {
        public const int E_VALUE_FORMAT = CmdResult.ERROR_CONFIG;
    }
}
