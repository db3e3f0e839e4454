/*
 * A MEF-exported ActionCode for ActionConfigServerItCommunicationAlarmVar, which the service
 * factory returns for IDiagPolling services. It drives ServerItServiceAlarms and differs from the
 * channel-alarm job in its service class and its inner change-detection strategy.
 */
using System.ComponentModel.Composition;

using Rennetix.Services;


using Rennetix.ScheduleWCFSidesItf;
using Rennetix.ServerItExchange.Scheduler.Service;

using log4net;


namespace Rennetix.ServerItExchange
{
    [Export(typeof(ActionCode))]
    public class ActionCodeServerItCommunicationAlarm : ActionCode
    {
        private ILog m_log = LogManager.GetLogger(typeof(ActionCodeServerItCommunicationAlarm));
        public ActionCodeServerItCommunicationAlarm()
            : base(true)
        {
        }

        public override string ActionType
        {
            get
            {
                return ActionConfigServerItCommunicationAlarmVar.ActionTypeName;
            }
        }

        protected override bool DoTheJob(ActionConfig config)
        {
            ActionConfigServerItBase an = config as ActionConfigServerItBase;
            
            // ServerItCommunicationAlarmsChangeDetectionStrategy sits inside
            // ServerItRetrySendingUntilSentStrategy; both are created afresh on every run, and
            // true comes back unless InjectData throws.
            new ServerItServiceAlarms()
                            .SetSendStrategy(new ServerItRetrySendingUntilSentStrategy(new ServerItCommunicationAlarmsChangeDetectionStrategy()))
                            .SetConfig(an)
                            .InjectData();
            return true;
        }
    }
}
