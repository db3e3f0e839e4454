namespace Rennetix.DirisDevice
{
    using Rennetix.Protocol;

    /// <summary>
    /// Error codes of the device services, as CmdResult codes.
    /// </summary>
    public static class DeviceRetCode
    {
        public const int ModbusWriteError = CmdResult.ERROR_COMMUNICATION;
        public const int ModbusWrongNumberWordsReadFromDevice = CmdResult.ERROR_COMMUNICATION;
    }
}
