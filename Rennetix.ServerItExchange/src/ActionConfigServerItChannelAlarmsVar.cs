/*
 * Configuration for the channel alarms action, exported to MEF as an ActionConfig. It begins with
 * HasBeenSentSuccessfuly set, keeps its action type equal to its full type name, and creates
 * ServerItConfEltAlarms elements, the same element type as the alarms history config.
 */
using Rennetix.ScheduleWCFSidesItf;
using Rennetix.Services;
using System.ComponentModel.Composition;

namespace Rennetix.ServerItExchange  
{
    [Export(typeof(ActionConfig))]
    public class ActionConfigServerItChannelAlarmsVar : ActionConfigServiceServerItBase
    {
        public ActionConfigServerItChannelAlarmsVar()
		{
            HasBeenSentSuccessfuly = true;
        }

        public override IServerItConfElt CreateServerItConfElt()
        {
            return new ServerItConfEltAlarms();
        }

        public override string ActionType
        {
            get { return ActionTypeName; }
            set { }
        }

        public static string ActionTypeName
        {
            get {   return typeof(ActionConfigServerItChannelAlarmsVar).FullName; }
            set { }
        }
    }
}
