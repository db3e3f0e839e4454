using Rennetix.Services.Service.Cfg;

namespace Rennetix.Services.Diagnostic
{
    /// <summary>
    /// Class de constantes liées au diagnostic. 
    /// </summary>
    public static class DiagnosticConst
    {
        /// <summary>
        /// Le service n'est pas implémenté. 
        /// </summary>
        public const int ERROR_IMPLEMENTED = -1; 
    }
}
