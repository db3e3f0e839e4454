/*
 * Exported through MEF as an ActionCode, it runs one instantaneous transfer per job. DoTheJob
 * casts the action configuration, hands it to a new ServerItServiceInstantaneous through the
 * chained SetConfig call, and lets InjectData read the device and send the records.
 */
#region using directives

using log4net;
using Rennetix.ConcentratorWCFSvc;
using Rennetix.ScheduleWCFSidesItf;
using System.ComponentModel.Composition;

#endregion using directives

namespace Rennetix.ServerItExchange
{
    [Export(typeof(ActionCode))]
    public class ActionCodeServerItInstantaneous : ActionCode
    {
        private ILog m_log = LogManager.GetLogger(typeof(ActionCodeServerItInstantaneous));

        public ActionCodeServerItInstantaneous()
            : base(true)
        {
        }

        public override string ActionType
        {
            get
            {
                return ActionConfigServerItInstantaneousVar.ActionTypeName;
            }
        }

        protected override bool DoTheJob(ActionConfig config)
        {
            var configServerIt = config as ActionConfigServerItBase;

            new ServerItServiceInstantaneous().SetConfig(configServerIt).InjectData();
            // True is returned whenever InjectData comes back, including when it returned early on
            // a config of the wrong type; exceptions from the read or send propagate instead.
            return true;
        }
    }
}
