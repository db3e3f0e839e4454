/*
 * Handles the alarm-status action type as a MEF-exported ActionCode: each run wraps its
 * configuration in a new ServerItServiceAlarmStatus and injects the data.
 */
using System.ComponentModel.Composition;


using Rennetix.Services;
using Rennetix.ServerItExchange;
using Rennetix.ServerItExchange.ServiceAlarmStatus;


using Rennetix.ScheduleWCFSidesItf;




namespace Rennetix.ServerItExchange
{
    [Export(typeof(ActionCode))]
    public class ActionCodeAlarmStatus : ActionCode
    {
        public ActionCodeAlarmStatus()
            : base(true)
        {
            //default ActionType;
            ActionType = ActionConfigAlarmStatus.ActionTypeName;
        }

        /// <summary>
        /// Returns true whenever InjectData comes back without throwing; a config of another type
        /// reaches SetConfig as null through the as-cast.
        /// </summary>
        protected override bool DoTheJob(ActionConfig config)
        {
            new ServerItServiceAlarmStatus()
                    .SetConfig(config as ActionConfigServerItBase)
                    .InjectData();

            return true;              
        }
    }
}
