using Rennetix.Protocol;

namespace Rennetix.Modules.Cache
{
    /// <summary>
    /// Error codes of a refused service write, as CmdResult codes.
    /// </summary>
    public enum ErrorWriteService
    {
        NOT_IMPLEMENTED = CmdResult.ERROR_FORBIDDEN
    }
}
