/*
 * Runs the soft differential alarm action. It is exported to MEF as an ActionCode under the type
 * name of ActionConfigServerItSoftDifferentialAlarmsVar. Each run builds a send strategy, attaches
 * it to a new ServerItServiceDifferentialAlarms and then injects the config.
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
    public class ActionCodeServerItSoftDifferentialAlarms : ActionCode
    {
        private readonly ILog m_log = LogManager.GetLogger(typeof(ActionCodeServerItAlarms));

        public ActionCodeServerItSoftDifferentialAlarms()
            : base(true)
        {
        }

        /// <summary>
        /// Nom du service
        /// </summary>
        public override string ActionType
        {
            get { return ActionConfigServerItSoftDifferentialAlarmsVar.ActionTypeName; }
        }

        /// <summary>
        /// Méthode permettant d'Aller récupérer les information sur un réseau pour le stocker local
        /// </summary>
        protected override bool DoTheJob(ActionConfig config)
        {
            var config_ = config as ActionConfigServerItBase;

            // The SNMP alarm and threshold alarm actions use
            // ServerItRetrySendingUntilSentStrategy. This one instead wraps the differential
            // change-detection strategy in ServerItRetrySendingDuringLimitedPeriodStrategy.
            var strategy = new ServerItRetrySendingDuringLimitedPeriodStrategy(new ServerItDifferentialAlarmsChangeDetectionStrategy());

            var service = new ServerItServiceDifferentialAlarms();

            // Attached before SetConfig and InjectData are called.
            service.SetSendStrategy(strategy);

            service.SetConfig(config_).InjectData();

            return true;
        }
    }
}
