namespace Rennetix.DirisDevice
{
    using Rennetix.Protocol;

    /// <summary>
    /// Error codes of the device services, as CmdResult codes.
    /// </summary>
    public static class ErrCode
    {
        public const int ERR_CMD_BAD_PARAM = CmdResult.ERROR_CONFIG;
        public const int ERR_CMD_FAILED = CmdResult.ERROR_COMMUNICATION;
        public const int ERR_CMD_UNKNOWN = CmdResult.ERROR_COMMUNICATION;
        public const int ERR_MODBUS_READ = CmdResult.ERROR_COMMUNICATION;
        public const int ERR_MODBUS_WRITE = CmdResult.ERROR_COMMUNICATION;
    }
}
