namespace Rennetix.DirisDevice
{
    using Rennetix.Protocol;

    /// <summary>
    /// Error codes of the device services, as CmdResult codes.
    /// </summary>
    public static class DeviceError
    {
        public const int DEVICE_GENERIC_ERROR = CmdResult.ERROR_COMMUNICATION;
        public const int DEVICE_READ_ERROR = CmdResult.ERROR_COMMUNICATION;
    }
}
