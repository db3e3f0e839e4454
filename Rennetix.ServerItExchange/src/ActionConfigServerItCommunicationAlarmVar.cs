/*
 * Configuration for the communication alarm action, exported to MEF as an ActionConfig. It starts
 * with HasBeenSentSuccessfuly true and produces ServerItConfEltCommunicationAlarms elements.
 */
using Rennetix.ScheduleWCFSidesItf;
using System.ComponentModel.Composition;

namespace Rennetix.ServerItExchange  
{
    [Export(typeof(ActionConfig))]
    public class ActionConfigServerItCommunicationAlarmVar : ActionConfigServiceServerItBase
    {
        public ActionConfigServerItCommunicationAlarmVar()
        {
            HasBeenSentSuccessfuly = true;
        }

        public static string ActionTypeName
        {
            get { return typeof(ActionConfigServerItCommunicationAlarmVar).FullName;}
            set{ }
        }

        public override string ActionType
        {
            get { return ActionTypeName; }
            // Writes to ActionType are dropped; reads return
            // "Rennetix.ServerItExchange.ActionConfigServerItCommunicationAlarmVar".
            set { }
        }

        public override IServerItConfElt CreateServerItConfElt()
        {
            return new ServerItConfEltCommunicationAlarms();
        }
    }
}
