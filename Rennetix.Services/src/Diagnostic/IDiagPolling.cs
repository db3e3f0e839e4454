using Rennetix.Services.Service.Cfg;

namespace Rennetix.Services.Diagnostic
{
    /// <summary>
    /// Service de données des informations de diagnostique des port de communications. 
    /// </summary>
    [AttrIsLeaf]
    public interface IDiagPolling : IDiagnostic
    {
        /// <summary>
        /// Flaf qui indique si le polling est effectué. 
        /// </summary>
        bool   Polled { get; }

        /// <summary>
        /// Nom du périphérique. 
        /// </summary>
        string DeviceName { get; }
    }
}
