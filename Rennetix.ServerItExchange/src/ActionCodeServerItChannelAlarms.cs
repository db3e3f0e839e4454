/*
 * A MEF-exported ActionCode for ActionConfigServerItChannelAlarmsVar, the configuration the
 * service factory gives IChannelBasicAlarms services. Each run builds a
 * ServerItServiceChannelAlarms with its own send strategy, sets the config and injects.
 */
using System.ComponentModel.Composition;

using Rennetix.Services;

using Rennetix.ScheduleWCFSidesItf;
using Rennetix.ServerItExchange.Scheduler.Service;

using log4net;

namespace Rennetix.ServerItExchange
{
    [Export(typeof(ActionCode))]
    public class ActionCodeServerItChannelAlarms : ActionCode
    {
        private ILog m_log = LogManager.GetLogger(typeof(ActionCodeServerItChannelAlarms));
        public ActionCodeServerItChannelAlarms()
            : base(true)
        {
        }

        public override string ActionType
        {
            get
            {
                return ActionConfigServerItChannelAlarmsVar.ActionTypeName;
            }
        }

        protected override bool DoTheJob(ActionConfig config)
        {
            ActionConfigServerItBase an = config as ActionConfigServerItBase;

            // A new strategy chain is built per run, with a ServerItAlarmsChangeDetectionStrategy
            // given to ServerItRetrySendingUntilSentStrategy as its inner strategy, so no strategy
            // instance is shared between runs.
            new ServerItServiceChannelAlarms()
                            .SetSendStrategy(new ServerItRetrySendingUntilSentStrategy(new ServerItAlarmsChangeDetectionStrategy()))
                            .SetConfig(an)
                            .InjectData();
            return true;
        }
    }
}
