using Rennetix.ScheduleWCFSidesItf;
using Rennetix.ServerItExchange.Scheduler.Service;
using System;
using System.ComponentModel.Composition;

namespace Rennetix.ServerItExchange
{
    //===============================================================================================================
    //                          ActionCodeServerItStates
    //===============================================================================================================

    /// <summary>
    /// Code associé à l'action de sauvegarde périodique des données d'un composant.
    /// </summary>
    [Export(typeof(ActionCode))]
    public class ActionCodeServerItStates : ActionCode
    {
        //===============================================================================================================
        //                          attributs
        //===============================================================================================================
        log4net.ILog m_log = log4net.LogManager.GetLogger(typeof(ActionCodeServerItStates));

        public ActionCodeServerItStates()
        : base(true)
        {
        }

        //===============================================================================================================
        //                          ActionType
        //===============================================================================================================

        /// <summary>
        /// Action Type
        /// </summary>
        /// <remarks>
        /// Adapter pour la classe ActionConfigServerItStatesVar.
        /// </remarks>
        public override string ActionType
        {
            get { return ActionConfigServerItStatesVar.ActionTypeName; }
        }

        //===============================================================================================================
        //                          DoTheJob
        //===============================================================================================================

        /// <summary>
        /// Sauvegarde périodique des données.
        /// </summary>
        /// <returns>
        /// Toujours VRAI (L'interface utilisateur ne semble pas compatible avec un résultat faux dix secondes après
        /// le début de l'exécution).
        /// </returns>
        protected override bool DoTheJob(ActionConfig config)
        {
            var cfg = (config as ActionConfigServerItBase);
            // ServerItServiceStates does not derive from ServerItServiceReadAndSend, so no send
            // strategy is involved.
            new ServerItServiceStates()
                .SetConfig(cfg)
                .InjectData(); 
            // Read and send failures are only logged; the scheduler always sees success.
            return true; // alway true for now. 
        }
    }
}
