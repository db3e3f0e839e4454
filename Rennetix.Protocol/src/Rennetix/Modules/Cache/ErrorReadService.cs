using Rennetix.Protocol;

namespace Rennetix.Modules.Cache
{
    /// <summary>
    /// Error codes of a failed service read, as CmdResult codes.
    /// </summary>
    public enum ErrorReadService
    {
        NOT_ACCESSIBLE = CmdResult.ERROR_COMMUNICATION
    }
}
