/*
 * A MEF-exported ActionCode bound to the type name of ActionConfigServerItAnalogicArrayVar, which
 * the service factory picks for IAnalogicMeters services or for names it accepts. Each run injects
 * through a new ServerItServiceAnalogicArray.
 */
using System.ComponentModel.Composition;

using Rennetix.Services;

using Rennetix.ServerItExchange;

using Rennetix.ScheduleWCFSidesItf;


using log4net;

namespace Rennetix.ServerItExchange
{
    [Export(typeof(ActionCode))]
    public class ActionCodeServerItAnalogicArray : ActionCode
    {
        private ILog m_log = LogManager.GetLogger(typeof(ActionCodeServerItArray));
        public ActionCodeServerItAnalogicArray()
            : base(true)
        {
        }

        public override string ActionType
        {
            get
            {
                return ActionConfigServerItAnalogicArrayVar.ActionTypeName;
            }
        }

        /// <summary>
        /// A config that is not an ActionConfigServerItBase arrives at SetConfig as null; the
        /// result is true unless InjectData throws.
        /// </summary>
        protected override bool DoTheJob(ActionConfig config)
        {
            ActionConfigServerItBase an = config as ActionConfigServerItBase;

            new ServerItServiceAnalogicArray()
                            .SetConfig(an)
                            .InjectData();
            
            return true;
        }
    }
}
