/*
 * Configuration for the alarms history action, exported to MEF as an ActionConfig. It starts
 * marked as sent successfully, reports its own full type name as action type, and creates
 * ServerItConfEltAlarms elements.
 */
using Rennetix.ScheduleWCFSidesItf;
using System.ComponentModel.Composition;

namespace Rennetix.ServerItExchange  
{
    [Export(typeof(ActionConfig))]
    public class ActionConfigServerItAlarmsHistoryVar : ActionConfigServiceServerItBase
    {

        public ActionConfigServerItAlarmsHistoryVar()
		{
            HasBeenSentSuccessfuly = true;            
        }

        public static string ActionTypeName
        {
            get { return typeof(ActionConfigServerItAlarmsHistoryVar).FullName; }
            // Assignments are discarded, so the value stays the type's full name.
            set { }
        }

        public override string ActionType
        {
            get { return ActionTypeName; }
            set { }
        }

        public override IServerItConfElt CreateServerItConfElt()
        {
            return new ServerItConfEltAlarms();
        }

    }
}
