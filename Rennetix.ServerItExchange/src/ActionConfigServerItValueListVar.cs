/*
 * Configuration for the value list action, exported to MEF as an ActionConfig. Like the output
 * states config, it creates ServerItConfEltBasic elements, and its action type stays the full type
 * name whatever is assigned.
 */
using Rennetix.ScheduleWCFSidesItf;
using System.ComponentModel.Composition;
namespace Rennetix.ServerItExchange
{
    [Export(typeof(ActionConfig))]
    public class ActionConfigServerItValueListVar : ActionConfigServiceServerItBase
    {
        public ActionConfigServerItValueListVar()
        {
        }

        public override IServerItConfElt CreateServerItConfElt()
        {
            return new ServerItConfEltBasic();
        }

        public override string ActionType
        {
            get { return ActionTypeName; }
            set { }
        }

        public static string ActionTypeName
        {
            get { return typeof(ActionConfigServerItValueListVar).FullName; }
            set { }
        }
    }
}
