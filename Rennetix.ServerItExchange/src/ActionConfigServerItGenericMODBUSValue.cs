/*
 * Configuration for the generic MODBUS value action, exported to MEF as an ActionConfig and
 * sharing its type name with ActionCodeServerItGenericMODBUSValue. Each call to
 * CreateServerItConfElt returns a new ServerItConfEltGenericMODBUSValue.
 */
using Rennetix.ScheduleWCFSidesItf;
using System.ComponentModel.Composition;

namespace Rennetix.ServerItExchange  
{
    [Export(typeof(ActionConfig))]
    public class ActionConfigServerItGenericMODBUSValue : ActionConfigServiceServerItBase
    {

        public ActionConfigServerItGenericMODBUSValue()		        
        {
        }

        public static string ActionTypeName
        {
            get { return typeof(ActionConfigServerItGenericMODBUSValue).FullName; }
            // Empty setter: whatever is assigned, the getter keeps returning the full type name.
            set { }
        }

        public override string ActionType
        {
            get { return ActionTypeName; }
            set { }
        }

        public override IServerItConfElt CreateServerItConfElt()
        {
            return new ServerItConfEltGenericMODBUSValue();
        }
    }
}
