namespace Rennetix.DirisDevice
{
    using Rennetix.Protocol;

    /// <summary>
    /// Error codes of the device services, as CmdResult codes.
    /// </summary>
    public static class eErrorCode
    {
        public const int ERRCODE_DEVICE_NOT_WELL_CFG = CmdResult.ERROR_CONFIG;
        public const int ERRCODE_UNABLE_TO_CONNECT = CmdResult.ERROR_COMMUNICATION;
    }
}
