/*
 * A MEF-exported ActionCode bound to the type name of ActionConfigServerItAlarmsHistoryVar. Each
 * run builds a fresh ServerItServiceAlarmsHistory, so no service object carries over from one run
 * to the next.
 */
using System.ComponentModel.Composition;


using Rennetix.Services;
using Rennetix.ServerItExchange;


using Rennetix.ScheduleWCFSidesItf;


using log4net;

namespace Rennetix.ServerItExchange
{
    [Export(typeof(ActionCode))]
    public class ActionCodeServerItAlarmsHistory : ActionCode
    {
        private ILog m_log = LogManager.GetLogger(typeof(ActionCodeServerItAlarmsHistory));
        public ActionCodeServerItAlarmsHistory()
            : base(true)
        {
        }

        public override string ActionType
        {
            get
            {
                return ActionConfigServerItAlarmsHistoryVar.ActionTypeName;
            }
        }

        /// <summary>
        /// The as-cast gives null for a config that is not an ActionConfigServerItBase; true is
        /// returned whenever InjectData does not throw.
        /// </summary>
        protected override bool DoTheJob(ActionConfig config)
        {
            ActionConfigServerItBase an = config as ActionConfigServerItBase;

            new ServerItServiceAlarmsHistory()
                            .SetConfig(an)
                            .InjectData();
            
            return true;
        }
    }
}
