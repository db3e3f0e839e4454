using Rennetix.ScheduleWCFSidesItf;
using Rennetix.ServerItExchange.Scheduler.Service;
using System;
using System.ComponentModel.Composition;

namespace Rennetix.ServerItExchange
{
    //===============================================================================================================
    //                          ActionCodeServerItSoftStatesAlarms
    //===============================================================================================================

    /// <summary>
    /// Code associé à l'action de sauvegarde périodique des données d'un composant.
    /// </summary>
    [Export(typeof(ActionCode))]
    public class ActionCodeServerItSoftStatesAlarms : ActionCode
    {
        //===============================================================================================================
        //                          attributs
        //===============================================================================================================
        log4net.ILog m_log = log4net.LogManager.GetLogger(typeof(ActionCodeServerItAlarms));

        public ActionCodeServerItSoftStatesAlarms()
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
        /// Adapter pour la classe ActionConfigServerItSoftStatesAlarmsVar.
        /// </remarks>
        public override string ActionType
        {
            get { return ActionConfigServerItSoftStatesAlarmsVar.ActionTypeName; }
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
            // The same alarm service is used as for product alarms; only the change detection
            // strategy differs.
            ServerItServiceBase svc = new ServerItServiceAlarms()
                 .SetSendStrategy(new ServerItRetrySendingUntilSentStrategy(new ServerItStatesAlarmsChangeDetectionStrategy()))
                .SetConfig(cfg);
            svc.InjectData();
            // Failures stay visible only through HasBeenSentSuccessfuly and the logs.
            return true; // alway true for now. 
        }
    }
}
