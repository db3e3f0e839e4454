/*
 * Configuration type for the alarm status action, exported to MEF as an ActionConfig. Each element
 * it creates is a string-valued configurable state labelled "Alarm status", and CanHandleService
 * is true only for "IMaintenanceStatusFlags".
 */
using Rennetix.ScheduleWCFSidesItf;
using System.ComponentModel.Composition;

namespace Rennetix.ServerItExchange
{
    [Export(typeof(ActionConfig))]
    public class ActionConfigAlarmStatus : ActionConfigServiceServerItBase
    {
        public ActionConfigAlarmStatus()
        {
            // This class does not override ActionType, so the constructor stores the type's full
            // name in it.
            this.ActionType = ActionTypeName;
        }

        public static string ActionTypeName
        {
            get { return typeof(ActionConfigAlarmStatus).FullName; }
        }

        public override IServerItConfElt CreateServerItConfElt()
        {
            return new ServerItConfEltConfigurableState<string>("Alarm status");
        }

        public static bool CanHandleService(string serviceName)
        {
            // Exact, case-sensitive comparison, so "imaintenancestatusflags" returns false.
            return serviceName == "IMaintenanceStatusFlags";
        }
    }
}
