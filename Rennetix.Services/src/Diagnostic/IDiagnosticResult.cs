using System;

namespace Rennetix.Services.Diagnostic
{
    /// <summary>
    /// Résultat du diagnostic d'un services. 
    /// </summary>
    public interface IDiagnosticResult
    {
        /// <summary>
        /// Le resultat du diagnostic d'un service implémentant le type IDiagnostic. 
        /// </summary>
        IDiagnostic Diagnostic { get; }
        /// <summary>
        /// Information supplémentaire si le résultat est incorrecte. 
        /// </summary>
        string      ErrorInfo  { get; }
        /// <summary>
        /// Indication du type de diagnostic effectué. 
        /// </summary>
        Type        DiagnosticType { get; }

        /// <summary>
        /// Code d'erreur si le diagnostique est incorrecte.
        /// </summary>
        int ErrorCode { get; }

        /// <summary>
        /// Réussite du diagnostique.
        /// </summary>
        bool Success { get; }
    }
}
