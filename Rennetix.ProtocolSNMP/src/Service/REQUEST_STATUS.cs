using Rennetix.Protocol;

namespace Rennetix.ProtocolSNMP.Service {
    /// <summary>
    /// Error codes of a failed SNMP request, as CmdResult codes.
    /// </summary>
    public enum REQUEST_STATUS {
        ERR_SERVICE_SEND_FAILED = CmdResult.ERROR_COMMUNICATION,
        ERR_SERVICE_READ_FAILED = CmdResult.ERROR_UNKNOWN,
        ERR_SERVICE_READ_NULL = CmdResult.ERROR_RESERVED
    }
}
