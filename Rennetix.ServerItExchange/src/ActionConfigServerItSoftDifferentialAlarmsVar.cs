/*
 * Configuration for the soft differential alarm action, exported to MEF as an ActionConfig. It
 * starts with HasBeenSentSuccessfuly true and creates ServerItConfEltSoftDifferentialAlarms
 * elements, and it is the only config here that overrides GroupActions.
 */
using Rennetix.ScheduleWCFSidesItf;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Rennetix.ServerItExchange  
{
    [Export(typeof(ActionConfig))]
    public class ActionConfigServerItSoftDifferentialAlarmsVar : ActionConfigServiceServerItBase
    {
        public ActionConfigServerItSoftDifferentialAlarmsVar()
        {
            HasBeenSentSuccessfuly = true;
        }

        public static string ActionTypeName
        {
            get { return typeof(ActionConfigServerItSoftDifferentialAlarmsVar).FullName; }
            set {}
        }

        public override string ActionType
        {
            get { return ActionTypeName; }
            set {}
        }

        public override IServerItConfElt CreateServerItConfElt()
        {
            return new ServerItConfEltSoftDifferentialAlarms();
        }

        public override IEnumerable<ActionConfig> GroupActions(IEnumerable<ActionConfig> actions)
        {
            // Returns the input sequence itself, so each action stays separate: three configs in
            // give the same three out.
            return actions;
        }
    }
}
