/*
 * Runs the array job. The class is exported to MEF under the ActionCode contract, and DoTheJob
 * passes the received configuration to a new ServerItServiceArray through SetConfig and then calls
 * that service's InjectData.
 */
using log4net;
using Rennetix.ScheduleWCFSidesItf;
using System.ComponentModel.Composition;

namespace Rennetix.ServerItExchange
{
    [Export(typeof(ActionCode))]
    public class ActionCodeServerItArray : ActionCode
    {
        private ILog m_log = LogManager.GetLogger(typeof(ActionCodeServerItArray));

        public ActionCodeServerItArray()
            : base(canBeParallelized: true)
        {

        }

        public override string ActionType
        {
            get
            {
                return ActionConfigServerItArrayVar.ActionTypeName;
            }
        }

        protected override bool DoTheJob(ActionConfig config)
        {
            ActionConfigServerItBase cfg = config as ActionConfigServerItBase;

            new ServerItServiceArray().SetConfig(cfg)
                                                    .InjectData();                                      
            // Returns true whenever InjectData returns; an exception from it propagates to the
            // caller instead.
            return true;
        }
    }
}
