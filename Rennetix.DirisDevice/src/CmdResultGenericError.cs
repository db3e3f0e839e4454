namespace Rennetix.DirisDevice
{
    using Rennetix.Protocol;

    /// <summary>
    /// Error codes of the device services, as CmdResult codes.
    /// </summary>
    public static class CmdResultGenericError
    {
        public const int CONCRETE_DATA_TYPE_ERROR = CmdResult.ERROR_CONFIG;
        public const int FAILED = CmdResult.ERROR_COMMUNICATION;
    }
}
