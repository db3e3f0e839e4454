namespace Rennetix.Services.Diagnostic
{
    /// <summary>
    /// Information d'un driver pour un diagnostique DCS
    /// </summary>
    public interface IDiagnosticDriver
    {
        /// <summary>
        /// L'identifiant du driver. 
        /// </summary>
        string DriverId { get; }

        /// <summary>
        /// Erreurs rencontrée lors du dernier accès. 
        /// </summary>
        int LockDriverErrorCurrent { get; }

        /// <summary>
        /// Erreurs maximales depuis au départ du périphérique. 
        /// </summary>
        int LockDriverErrorMax { get; }

        /// <summary>
        /// Erreurs maximales sur le dernier intervalle. 
        /// </summary>
        int LockDriverErrorIntervalMax { get; }

        /// <summary>
        /// Temps d'attente maximales entre le lancée de la commande et le résultat. 
        /// </summary>
        long CurrentWaitingTime { get; }

        /// <summary>
        /// Nombre de fois que le driver a attendu pour utiliser le port de communication. 
        /// </summary>
        long LockCountCurrent { get; }

        /// <summary>
        /// Nombre maximale depuis le défarrage du périphérique que le driver a attendu pour utiliser le port de communication. 
        /// </summary>
        long LockCountMax { get; }

        /// <summary>
        /// Nombre maximal lors du dernier intervale que le driver a attendu pour utiliser le port de communication. 
        /// </summary>
        long LockCountIntervalMax { get; }

    }
}
