/*
 * Runs the diagnostic polling action picked by its action type name: DoTheJob casts the config to
 * ActionConfigDiagnosticServerIt, which gives null for any other config type, builds a
 * ServerItServicePollingDiagnostic from it, calls Execute, and returns true in every case.
 */
using System.ComponentModel.Composition;
using Rennetix.ScheduleWCFSidesItf;
using Rennetix.Services;

namespace Rennetix.ServerItExchange
{
    [Export(typeof(ActionCode))]
    public class ActionCodeDiagnosticPollingServerIt : ActionCode
    {
        private ServerItServicePollingDiagnostic m_service = null;

        public ActionCodeDiagnosticPollingServerIt()
            : base(true)
        {
        }

        public override string ActionType
        {
            get { return ActionConfigDiagnosticPollingServerIt.ActionTypeName; }
        }

        protected override bool DoTheJob(ActionConfig config)
        {
            m_service = new ServerItServicePollingDiagnostic(config as ActionConfigDiagnosticServerIt);
            m_service.Execute();
            return true;
        }
    }
}
