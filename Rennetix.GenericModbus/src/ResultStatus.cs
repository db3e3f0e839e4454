using Rennetix.Protocol;

namespace Rennetix.GenericModbus
{
    /// <summary>
    /// CmdResult code of a generic Modbus value that could not be read.
    /// </summary>
    public static class ResultStatus
    {
        public const int COM_TIMEOUT = CmdResult.ERROR_COMMUNICATION;
    }
}
