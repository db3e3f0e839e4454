/*
 * Configures the scheduled action for generic SNMP alarms. The MEF-exported config keeps a fixed
 * type name that matches ActionCodeServerItGenericSNMPAlarm.ActionType, and each configured entry
 * gets an SNMP alarm element.
 */
using Rennetix.ScheduleWCFSidesItf;
using System.ComponentModel.Composition;

namespace Rennetix.ServerItExchange  
{
    [Export(typeof(ActionConfig))]
    public class ActionConfigServerItGenericSNMPAlarm : ActionConfigServiceServerItBase
    {

        public ActionConfigServerItGenericSNMPAlarm()		        
        {
        }

        public static string ActionTypeName
        {
            get { return typeof(ActionConfigServerItGenericSNMPAlarm).FullName; }
            // The setter ignores its value, keeping the type name fixed after deserialization.
            set { }
        }

        public override string ActionType
        {
            get { return ActionTypeName; }
            // Assignments are ignored, and the getter always yields this class's full name.
            set { }
        }

        public override IServerItConfElt CreateServerItConfElt()
        {
            return new ServerItConfEltGenericSNMPAlarm();
        }
    }
}
