/*
 * Configuration for the soft threshold alarm action, exported to MEF as an ActionConfig. It starts
 * with HasBeenSentSuccessfuly true, keeps its action type equal to its full type name, and creates
 * ServerItConfEltSoftThresholdAlarms elements.
 */
using Rennetix.ScheduleWCFSidesItf;
using System.ComponentModel.Composition;

namespace Rennetix.ServerItExchange  
{
    [Export(typeof(ActionConfig))]
    public class ActionConfigServerItSoftThresholdAlarmsVar : ActionConfigServiceServerItBase
    {
        public ActionConfigServerItSoftThresholdAlarmsVar()
        {
            HasBeenSentSuccessfuly = true;
        }

        public static string ActionTypeName
        {
            get { return typeof(ActionConfigServerItSoftThresholdAlarmsVar).FullName; }
            set {}
        }

        public override string ActionType
        {
            get { return ActionTypeName; }
            set {}
        }

        public override IServerItConfElt CreateServerItConfElt()
        {
            // Returns a new element on each call, with its own freshly built ServerItConfEltBasic
            // inside.
            return new ServerItConfEltSoftThresholdAlarms();
        }
    }
}
