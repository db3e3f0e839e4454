/*
 * Runs the soft threshold alarm action. It is exported to MEF as an ActionCode under the type name
 * of ActionConfigServerItSoftThresholdAlarmsVar. Each run sets a send strategy on a new
 * ServerItServiceAlarms and then injects the config.
 */
using log4net;
using Rennetix.DCSClient;
using Rennetix.Services;
using Rennetix.ScheduleWCFSidesItf;
using Rennetix.ServerItExchange.Scheduler.Service;
using System.ComponentModel.Composition;

namespace Rennetix.ServerItExchange
{
    [Export(typeof(ActionCode))]
    public class ActionCodeServerItSoftThresholdAlarms : ActionCode
    {
        private readonly ILog m_log = LogManager.GetLogger(typeof(ActionCodeServerItAlarms));

        public ActionCodeServerItSoftThresholdAlarms()
            : base(true)
        {
        }

        /// <summary>
        /// Nom du service
        /// </summary>
        public override string ActionType
        {
            get { return ActionConfigServerItSoftThresholdAlarmsVar.ActionTypeName; }
        }

        /// <summary>
        /// Méthode permettant d'Aller récupérer les information sur un réseau pour le stocker local
        /// </summary>
        protected override bool DoTheJob(ActionConfig config)
        {
            var config_ = config as ActionConfigServerItBase;

            // The service is the general ServerItServiceAlarms; within this method, the only
            // threshold-specific choice is the change-detection strategy given below.
            var service = new ServerItServiceAlarms();

            // Attached before SetConfig and InjectData are called.
            service.SetSendStrategy(new ServerItRetrySendingUntilSentStrategy(new ServerItThresholdAlarmsChangeDetectionStrategy()));

            service.SetConfig(config_).InjectData();

            return true;
        }
    }
}
