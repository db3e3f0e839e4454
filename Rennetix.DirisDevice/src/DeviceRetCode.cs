namespace Rennetix.DirisDevice
{
    using Rennetix.Protocol;

    /// <summary>
    /// Error codes of the device services, as CmdResult codes.
    /// </summary>
    public enum DeviceRetCode
    {
        ModbusWriteError = CmdResult.ERROR_COMMUNICATION,
        ModbusWrongNumberWordsReadFromDevice = CmdResult.ERROR_COMMUNICATION
    }
}
