using Rennetix.ScheduleWCFSidesItf;
using Rennetix.Services;
using System;
using System.Collections.Concurrent;
using System.ComponentModel.Composition;

namespace Rennetix.ServerItExchange
{
    //===============================================================================================================
    //                          ActionCodeServerItHistoricalMeter
    //===============================================================================================================

    /// <summary>
    /// Code associé à l'action de sauvegarde périodique des données d'un composant.
    /// </summary>
    [Export(typeof(ActionCode))]
    public class ActionCodeServerItHistoricalMeter : ActionCodeServerItHistorical
    {
        //===============================================================================================================
        //                          attributs
        //===============================================================================================================
        log4net.ILog m_log = log4net.LogManager.GetLogger(typeof(ActionCodeServerItHistoricalMeter));

        public ActionCodeServerItHistoricalMeter()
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
        /// Adapter pour la classe ActionConfigServerItHistoricalMeter.
        /// </remarks>
        public override string ActionType
        {
            get { return ActionConfigServerItHistoricalMeterVar.ActionTypeName; }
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
            // The historical meter action is chained like the states action, with no send
            // strategy.
            var cfg = config as ActionConfigServerItBase;
            new ServerItServiceHistoricalMeter()
                .SetConfig(cfg)
                .InjectData();
            // The scheduler always receives true, whatever happened during the read and send.
            return true; // alway true for now. 
        }
    }
}
