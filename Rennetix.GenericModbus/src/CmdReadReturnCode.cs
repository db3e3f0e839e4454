using Rennetix.Protocol;

namespace Rennetix.GenericModbus
{
    /// <summary>
    /// Error codes of a failed generic Modbus read, as CmdResult codes.
    /// </summary>
    public enum CmdReadReturnCode
    {
        ErrorTechnical = CmdResult.ERROR_EXCEPTION,
        ErrorNoConx = CmdResult.ERROR_COMMUNICATION,
        ErrorUnknown = CmdResult.ERROR_UNKNOWN
    }
}
