/*
 * Runs the historical job. DoTheJob gives the configuration to a new
 * ServerItServiceHistoricalBase, which reads each configured element's history from the DCS
 * starting at its last sample time, sends the records to Server It in blocks and then advances the
 * stored timestamps.
 */
using log4net;
using Rennetix.ScheduleWCFSidesItf;
using System;
using System.ComponentModel.Composition;

namespace Rennetix.ServerItExchange
{
    [Export(typeof(ActionCode))]
    public class ActionCodeServerItHistorical : ActionCode
    {
        private ILog m_log = LogManager.GetLogger(typeof(ActionCodeServerItHistorical));

        public ActionCodeServerItHistorical()
            : base(canBeParallelized: true)
        {

        }

        /// <summary>
        /// Lets the caller choose whether the action may run alongside others; the parameterless
        /// constructor passes true.
        /// </summary>
        public ActionCodeServerItHistorical(bool canBeParallelized)
            : base(canBeParallelized)
        {

        }

        public DateTime? LastUpdate { get; set; }

        public override string ActionType
        {
            get
            {
                return ActionConfigServerItHistoricalVar.ActionTypeName;
            }
        }

        protected override bool DoTheJob(ActionConfig config)
        {
            ActionConfigServerItBase cfg = config as ActionConfigServerItBase;

            new ServerItServiceHistoricalBase().SetConfig(cfg)
                                                    .InjectData();                                      
            return true;
        }
    }
}
