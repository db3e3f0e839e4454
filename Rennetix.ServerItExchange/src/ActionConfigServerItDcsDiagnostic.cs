/*
 * Configuration for the DcsDiagnostic action, exported to MEF as an ActionConfig. Unlike the other
 * configs here, it derives from ActionConfigServerItBase directly, overrides no
 * CreateServerItConfElt, and only supplies its constant action type name.
 */
using Rennetix.ScheduleWCFSidesItf;
using System.ComponentModel.Composition;

namespace Rennetix.ServerItExchange  
{
    [Export(typeof(ActionConfig))]
    public class ActionConfigServerItDcsDiagnostic : ActionConfigServerItBase
    {
        public ActionConfigServerItDcsDiagnostic()
		{
        }

        public static string ActionTypeName
        {
            get { return typeof(ActionConfigServerItDcsDiagnostic).FullName; }
            set { }
        }

        public override string ActionType
        {
            get { return ActionTypeName;}
            set { }
        }
    }
}
