using System.Collections.Generic;

namespace Rennetix.Services.Diagnostic
{
    /// <summary>
    /// Service de données dédié au diagnostic DCS. 
    /// contient les drivers en erreurs et les informations les concernant. 
    /// </summary>
    public interface IDiagnosticDcs : IDiagnostic
    {
        /// <summary>
        /// Liste des informations concernant les drivers en défaut. 
        /// </summary>
        IList<IDiagnosticDriver> Drivers { get; }
    }
}
