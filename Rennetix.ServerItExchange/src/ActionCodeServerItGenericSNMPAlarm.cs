/*
 * Runs the generic SNMP alarm action. It is exported to MEF as an ActionCode under the type name
 * of ActionConfigServerItGenericSNMPAlarm. Each run builds a ServerItServiceGenericSNMPAlarm,
 * gives it a send strategy and then injects the config.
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
    public class ActionCodeServerItGenericSNMPAlarm : ActionCode
    {
        private readonly ILog m_log = LogManager.GetLogger(typeof(ActionCodeServerItGenericSNMPValue));

        public ActionCodeServerItGenericSNMPAlarm()
            : base(true)
        {
        }

        /// <summary>
        /// Nom du service
        /// </summary>
        public override string ActionType
        {
            get { return ActionConfigServerItGenericSNMPAlarm.ActionTypeName; }
        }

        /// <summary>
        /// Méthode permettant d'Aller récupérer les information sur un réseau pour le stocker local
        /// </summary>
        protected override bool DoTheJob(ActionConfig config)
        {
            var config_ = config as ActionConfigServerItBase;

            var service = new ServerItServiceGenericSNMPAlarm();
            // The retry strategy is built around the SNMP alarm change-detection strategy passed
            // to its constructor, and it is attached before SetConfig and InjectData are called.
            service.SetSendStrategy(new ServerItRetrySendingUntilSentStrategy(new ServerItGenericSNMPAlarmChangeDetectionStrategy()));
            service.SetConfig(config_).InjectData();

            return true;
        }
    }
}
