using Rennetix.ScheduleWCFSidesItf;
using Rennetix.ServerItExchange.Scheduler.Service;
using System;
using System.ComponentModel.Composition;

namespace Rennetix.ServerItExchange
{
    //===============================================================================================================
    //                          ActionCodeServerItAlarms
    //===============================================================================================================

    /// <summary>
    /// Code associé à l'action de sauvegarde périodique des données d'un composant.
    /// </summary>
    [Export(typeof(ActionCode))]
    public class ActionCodeServerItAlarms : ActionCode
    {
        //===============================================================================================================
        //                          attributs
        //===============================================================================================================
        log4net.ILog m_log = log4net.LogManager.GetLogger(typeof(ActionCodeServerItAlarms));

        /// <summary>
        /// Every action code passes true to the ActionCode base constructor.
        /// </summary>
        public ActionCodeServerItAlarms()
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
        /// Adapter pour la classe ActionConfigServerItAlarmsVar.
        /// </remarks>
        public override string ActionType
        {
            get { return ActionConfigServerItAlarmsVar.ActionTypeName; }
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
            // The strategy must be set before SetConfig, because SetConfig forwards the config to
            // the strategy, and the getter throws if it is missing.
            ServerItServiceBase svc = new ServerItServiceAlarms()
                .SetSendStrategy(new ServerItRetrySendingUntilSentStrategy(new ServerItAlarmsChangeDetectionStrategy()))
                .SetConfig(cfg);
            svc.InjectData();
            // Returning true also covers the case where the send fails.
            return true; // alway true for now. 
        }
    }
}
