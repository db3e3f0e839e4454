/*
 * Configuration for the generic SNMP value action, exported to MEF as an ActionConfig. Its action
 * type stays its full type name, matching what ActionCodeServerItGenericSNMPValue reports, and it
 * creates ServerItConfEltGenericSNMPValue elements.
 */
using Rennetix.ScheduleWCFSidesItf;
using System.ComponentModel.Composition;

namespace Rennetix.ServerItExchange
{
    [Export(typeof(ActionConfig))]
    public class ActionConfigServerItGenericSNMPValue : ActionConfigServiceServerItBase
    {

        public ActionConfigServerItGenericSNMPValue()
        {
        }

        public static string ActionTypeName
        {
            get { return typeof(ActionConfigServerItGenericSNMPValue).FullName; }
            set { }
        }

        public override string ActionType
        {
            get { return ActionTypeName; }
            set { }
        }

        public override IServerItConfElt CreateServerItConfElt()
        {
            return new ServerItConfEltGenericSNMPValue();
        }
    }
}
