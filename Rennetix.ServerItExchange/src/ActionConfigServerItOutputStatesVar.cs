/*
 * Configuration for the output states action, exported to MEF as an ActionConfig. It creates plain
 * ServerItConfEltBasic elements and keeps its action type equal to its full type name, the same
 * string ActionCodeServerItOutputStates returns.
 */
using Rennetix.Services;
using Rennetix.ScheduleWCFSidesItf;
using System.ComponentModel.Composition;

namespace Rennetix.ServerItExchange  
{
    [Export(typeof(ActionConfig))]
    public class ActionConfigServerItOutputStatesVar : ActionConfigServiceServerItBase
    {
        public ActionConfigServerItOutputStatesVar()
        {
        }

        public static string ActionTypeName
        {
            get { return typeof(ActionConfigServerItOutputStatesVar).FullName; }
            set { }
        }

        public override string ActionType
        {
            get { return ActionTypeName; }
            set { }
        }

        public override IServerItConfElt CreateServerItConfElt()
        {
            return new ServerItConfEltBasic();
        }
    }
}
