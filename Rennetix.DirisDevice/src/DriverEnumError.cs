namespace Rennetix.DirisDevice
{
    using Rennetix.Protocol;

    /// <summary>
    /// Error codes of the device services, as CmdResult codes.
    /// </summary>
    public static class DriverEnumError
    {
        public const int BAD_PARAMS = CmdResult.ERROR_CONFIG;
        public const int DATA_RECEIVED_CORRUPTED = CmdResult.ERROR_COMMUNICATION;
    }
}
